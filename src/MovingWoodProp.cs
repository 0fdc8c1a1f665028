/*
 * Moving prop that starts each assigned propeller animator on animName at Start, with motion and
 * saving taken from MovingObject.
 */
using UnityEngine;
using Kernys.Bson;

public class MovingWoodProp : MovingObject {

	public GRSpriteAnimator[] m_animatorProp;
    public string animName = "wood_propeller";

    // Use this for initialization
    void Start()
    {
		for(int count=0; count < m_animatorProp.Length; count++){
			m_animatorProp[count].PlayAnim(animName);
		}
    }
}
