/*
 * A plain level item with no behaviour beyond what LevelItem provides.
 */
using UnityEngine;
using Kernys.Bson;

public class Ground : LevelItem {

}
