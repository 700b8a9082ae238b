/*
 * Applies a dragon's look at start: a blend shape for its type, an age blend shape, and a uniform
 * scale that grows with age. It can also start a wave animation.
 */
using UnityEngine;

public class Appearance : MonoBehaviour {

    public ApearanceEnum dragonType;
    public int age;
    float originalScale;
    public bool wave;
    public enum ApearanceEnum {
        Standard = 0,
        Fast = 1,
        Strong = 2,
        Other = 3
    };
	// Use this for initialization
	void Start () {
        SkinnedMeshRenderer mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        originalScale = transform.localScale.x;
        if (dragonType != ApearanceEnum.Standard)
        {
            // The blend shape index is the enum value itself, and Standard sets none.
            mesh.SetBlendShapeWeight((int)dragonType, 100);
        }
        // The weight is 100 minus age, so age 100 clears the shape completely.
        mesh.SetBlendShapeWeight(BlendShapes.Age,100-age);
        // Age 0 gives half the original scale and age 100 gives 1.3 times it.
        float newScale = (0.8f * (age/100.0f) + 0.5f) * originalScale;
        transform.localScale = new Vector3(newScale, newScale, newScale);
        if (wave && GetComponentInChildren<Animator>() != null)
        {
            GetComponentInChildren<Animator>().SetBool("Wave", true);
        }
    }

}
