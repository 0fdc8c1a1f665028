/*
 * Moving platform that uses MovingObject's motion, trigger and save format unchanged.
 */
using UnityEngine;

public class MovingWoodPlatform : MovingObject {

}
