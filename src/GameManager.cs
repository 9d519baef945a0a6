using UnityEngine;

public class GameManager : MonoBehaviour
{
    // A thrown card lands between deckRadius and boardRadius from deckPos, in a ring around the
    // 9x9 Sudoku board.
    public static Vector2 deckPos = new Vector2(0.0f, 0.0f);
    public static float deckRadius = 6.0f;
    public static float boardRadius = 9.0f;
}
