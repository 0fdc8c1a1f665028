/*
 * An asset that holds the shuriken definitions ShurikenManager loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShurikenList : ScriptableObject {

    public List<ShurikenData> shurikens;
}
