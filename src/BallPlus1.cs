/*
 * Shows a floating text that moves into the effects container, rises at 0.5 units per second,
 * fades its alpha toward zero, and is destroyed after destroyTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BallPlus1 : MonoBehaviour
{
    private TextMesh textMesh;

    private float fadeVelocity = 2f;
    private float moveUpVelocity = 0.5f;

    public float destroyTime;

    private void Awake ()
    {
        textMesh = GetComponent<TextMesh> ();
    }

    // Use this for initialization
    void Start ()
    {
        transform.SetParent (GraphicEffectsContainer.instance.transform);
        StartCoroutine (MoveUpAnimation ());
        StartCoroutine (FadeOutAnimation ());

        Destroy (gameObject, destroyTime);

    }

    IEnumerator MoveUpAnimation ()
    {
        // Has no exit; the timed Destroy in Start ends it.
        while (true) {
            Vector2 newPosition = transform.position;
            newPosition.y = newPosition.y + Time.deltaTime * moveUpVelocity;
            transform.position = newPosition;
            yield return new WaitForEndOfFrame ();
        }
    }

    IEnumerator FadeOutAnimation ()
    {
        Color targetColor = textMesh.color;
        targetColor.a = 0f;
        while (textMesh.color != targetColor) {
            // Each frame covers deltaTime * 2 of the remaining gap, about 3.3% at 60 fps, so the
            // alpha shrinks geometrically and the timed Destroy may end the loop first.
            textMesh.color = Color.Lerp (textMesh.color, targetColor, Time.deltaTime * fadeVelocity);
            yield return new WaitForEndOfFrame ();
        }
    }

}
