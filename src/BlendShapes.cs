/*
 * Holds blend shape indices; Age is read by the appearance script.
 */
using UnityEngine;

public class BlendShapes {

    //AGE
    public const int Age = 0;

    //Character
    public const int Character1 = 1;
    public const int Character2 = 2;
    public const int Character3 = 3;
}
