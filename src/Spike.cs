/*
 * Picks one sprite at random at Start; the int Range excludes sprites.Length.
 */
using Kernys.Bson;
using UnityEngine;

public class Spike : LevelItem
{
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;

    public void Start()
    {
        spriteRenderer.sprite = sprites[Random.Range(0, sprites.Length)];
    }
}
