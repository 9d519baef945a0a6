/*
 * Fades a text out by lowering its alpha as time passes.
 */
using UnityEngine;
using TMPro;

public class TUTORIALMAKESMEFEELGOOD : MonoBehaviour
{
    float timer = 0;
    public TextMeshProUGUI text;

    void Start()
    {
        text.overrideColorTags = true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Alpha reaches 1 at 3 s and 0 at 6 s.
        text.color = new Color(1, 1, 1, (-timer + 6) / 3f);
    }
}
