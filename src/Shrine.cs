/*
 * Shrine whose entered flag is set through ShrineDoor and read by both door triggers; entering
 * makes both sprites blink to their highlight versions. OnSpawn stops any leftover blink and
 * restores the normal state before the base reparenting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shrine : LevelItem {
    public bool entered;
    public SpriteRenderer frontSprite;
    public SpriteRenderer backSprite;
    public Sprite highlightFrontSprite;
    public Sprite highlightBackSprite;
    public Sprite normalFrontSprite;
    public Sprite normalBackSprite;

    /// <summary>
    /// Kept so OnSpawn can stop a blink still running from the previous use.
    /// </summary>
    private IEnumerator coroutine;

    public void EnteredGate() {
        entered = true;
        coroutine = BlinkColor();
        StartCoroutine(coroutine);
    }

    IEnumerator BlinkColor() {
        // Three cycles of 0.1 s highlighted and 0.1 s normal, about 0.6 s, ending on the normal
        // sprites.
        for (int i = 0; i < 3; i++) {
            frontSprite.sprite = highlightFrontSprite;
            backSprite.sprite = highlightBackSprite;
            yield return new WaitForSeconds(0.1f);
            frontSprite.sprite = normalFrontSprite;
            backSprite.sprite = normalBackSprite;
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void OnSpawn(List<LevelItem> items) {
        if (coroutine != null) {
            StopCoroutine(coroutine);
        }

        entered = false;
        frontSprite.sprite = normalFrontSprite;
        backSprite.sprite = normalBackSprite;

        base.OnSpawn(items);
    }
}
