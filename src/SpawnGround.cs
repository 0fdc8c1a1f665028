/*
 * Ground piece that uses only LevelItem's save, load and parenting behaviour.
 */
using Kernys.Bson;
using UnityEngine;

public class SpawnGround : LevelItem {}
