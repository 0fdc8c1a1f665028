/*
 * Level item with no members of its own, using LevelItem behaviour unchanged.
 */
using Kernys.Bson;
using UnityEngine;

public class TutoralItem : LevelItem {}
