/// <summary>
/// 压缩的类型
/// </summary>
public enum CompressionType {
	
	/// <summary>
	/// The members take implicit values GZip 0, BZip2 1 and Zip 2, so GZip is the default.
	/// </summary>
	GZip,
	
	BZip2,
	
	Zip,
};
