// Stand-in for the CALVAVEXCore library namespace: src imports it but uses no type from it; C# needs a type for the namespace to exist.
namespace CALVAVEXCore
{
	internal class Placeholder
	{
	}
}
