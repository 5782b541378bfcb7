/*
 * Holds the mantra level table and the transform table. Each is searched linearly on the GameData
 * singleton for the first row matching a level or a quality, and a new default object is returned
 * on a miss.
 */
using System.Collections.Generic;

public class MantraPrototype
{
    public List<MantraData> mantras;
    public List<TransformData> transforms;

    public static MantraData getMantraDataByLevel(int pLevel) {
        foreach (MantraData data in GameData.singleTon().mantraPrototype.mantras) {
            if (data.level == pLevel) {
                return data; 
            }
        }
        return new MantraData();
    }

    public static TransformData getTransformDataByQuality(int pQuality) {
        foreach (TransformData data in GameData.singleTon().mantraPrototype.transforms) {
            if (data.quality == pQuality) {
                return data;
            }
        }
        return new TransformData(); 
    }
    
}
