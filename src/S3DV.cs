using System;

[Serializable]
public class S3DV
{
    /**
	The distance between each eye camera
	*/
    [NonSerialized]
    public static float eyeDistance = 0.02f;
    /**
	Distance of the focal point for objects in the field of view
	*/
    [NonSerialized]
    public static int focalDistance = 10;
}
