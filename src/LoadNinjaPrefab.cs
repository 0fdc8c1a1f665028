/*
 * Instantiates the ninja prefab here during Awake and wires it into the scene. The camera follows
 * its target, LevelManager and GameManager get references to it and its input, and the meters get
 * their UI images. Each part is wired only if the prefab has the matching component, and
 * LevelManager.instance must already be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadNinjaPrefab : MonoBehaviour
{
    public GameObject ninjaPrefab;
    public CameraFollow cameraFollow;
    public SwipeDetector swipeDetector;
    public Image shurikenSlider;
    public Image slideSlider;

    void Awake()
    {
        GameObject go = Instantiate(ninjaPrefab, transform.position, transform.rotation) as GameObject;

        Ninja ninja = go.GetComponent<Ninja>();

        if (ninja)
        {
            cameraFollow.target = ninja.cameraTarget.transform;
            ninja.m_levelManager = LevelManager.instance;
            LevelManager.instance.ninja = ninja;
            ninja.startingPosition = transform.position;
        }

        NinjaInput ni = go.GetComponent<NinjaInput>();

        if (ni)
        {
            ni.swipeDetector = swipeDetector;
            ni.Init();
            GameManager.instance.ninjaInput = ni;
        }

        ShurikenMeter sm = go.GetComponent<ShurikenMeter>();

        if (sm)
        {
            sm.slider = shurikenSlider;
        }

        SlideMeter slm = go.GetComponent<SlideMeter>();

        if (slm)
        {
            slm.slider = slideSlider;
        }

        // After wiring, the ninja is moved to this object's local position and frozen.
        if (ninja)
        {
            ninja.transform.localPosition = transform.localPosition;
            ninja.FreezeNinja();
        }
    }
}
