/*
 * A floating text effect that is moved under the effects container, drifts upward while fading
 * out, and is destroyed after destroyTime seconds.
 */
using UnityEngine;
using System.Collections;

public class CoinPlus1 : MonoBehaviour
{

    public float destroyTime;

    float fadeVelocity = 2f;
    float moveUpVelocity = 0.5f;

    TextMesh textMesh;

    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }

    void Start()
    {
        transform.SetParent(GraphicEffectsContainer.instance.transform);
        StartCoroutine(MoveUpAnimation());
        StartCoroutine(FadeOutAnimation());
        Destroy(this.gameObject, destroyTime);
    }


    IEnumerator MoveUpAnimation()
    {
        while (true)
        {
            Vector2 newPosition = transform.position;
            // Rises 0.5 world units per second; the loop ends only when the object is destroyed.
            newPosition.y += Time.deltaTime * moveUpVelocity;
            transform.position = newPosition;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FadeOutAnimation()
    {
        Color targetColor = textMesh.color;
        targetColor.a = 0;

        while (textMesh.color != targetColor)
        {
            // Each frame closes a deltaTime × 2 share of the remaining gap to zero alpha, about 3%
            // at 60 fps, so the fade slows as it nears transparency.
            textMesh.color = Color.Lerp(textMesh.color, targetColor, Time.deltaTime * fadeVelocity);
            yield return new WaitForEndOfFrame();
        }

    }
}
