/*
 * Component that only stores a reference to a Ninja.
 */
using UnityEngine;

public class NinjaDamageBox : MonoBehaviour
{
    public Ninja ninja;
}
