/*
 * Builds a 9x9 sudoku from one of three fixed solved grids, showing each number as text and
 * turning a few random cells into card slots. SudokuCardSlot reports placed and removed cards
 * through AddCard and RemoveCard into the shared cards_values grid. Each placement rechecks all
 * rows, columns and 3x3 regions, and a full solution tears the board down. Separately, a repeating
 * countdown requests four cards from CardGen.
 */
using System;
using UnityEngine;
using TMPro;

public class Sudoku : MonoBehaviour
{
    public GameObject numberType;
    public GameObject sudokuCardSlotType;
    public GameObject canvas;
    public GameObject board;
    /// <summary>
    /// Seconds between batches of four generated cards.
    /// </summary>
    public float timeToLose = 30;
    /// <summary>
    /// SetupNewBoard picks one of these grids at random and reads it as solve[x, y].
    /// </summary>
    int[,] solution = {
        {5,1,8,4,2,7,3,9,6},
        {7,3,2,8,6,9,1,4,5},
        {9,6,4,1,5,3,2,8,7},
        {4,5,9,3,8,2,7,6,1},
        {6,7,3,9,1,5,4,2,8},
        {8,2,1,7,4,6,5,3,9},
        {2,4,7,5,9,8,6,1,3},
        {1,8,5,6,3,4,9,7,2},
        {3,9,6,2,7,1,8,5,4}
    };
    int[,] solution2 = {
        {3,9,8,5,2,6,1,4,7},
        {5,2,4,7,1,8,6,9,3},
        {6,1,7,4,3,9,5,2,8},
        {7,4,3,6,9,1,8,5,2},
        {9,6,2,8,5,4,3,7,1},
        {1,8,5,2,7,3,9,6,4},
        {4,5,1,9,8,2,7,3,6},
        {8,7,6,3,4,5,2,1,9},
        {2,3,9,1,6,7,4,8,5}
    };
    int[,] solution3 = {
        {1,3,5,6,9,7,8,2,4},
        {7,2,6,1,4,8,5,9,3},
        {8,9,4,3,5,2,1,6,7},
        {6,4,8,2,1,9,7,3,5},
        {2,1,7,5,3,4,9,8,6},
        {3,5,9,7,8,6,2,4,1},
        {5,8,3,9,6,1,4,7,2},
        {9,6,2,4,7,5,3,1,8},
        {4,7,1,8,2,3,6,5,9}
    };

    CardGen gen;
    float loseTimer;

    /// <summary>
    /// Indexed [x, y]. A value above zero is a fixed number; zero marks an emptied cell whose card
    /// field holds the card now in its slot.
    /// </summary>
    CardOrValue[,] cards_values;

    void Start()
    {
        SetupNewBoard();
        loseTimer = timeToLose;
        gen = FindObjectOfType<CardGen>();
    }

    void Update()
    {
        loseTimer -= Time.deltaTime;
        if (loseTimer <= 0)
        {
            // Resetting instead of adding discards any overshoot below zero.
            loseTimer = timeToLose;
            gen.GenCard(transform.position, true);
            gen.GenCard(transform.position, true);
            gen.GenCard(transform.position, true);
            gen.GenCard(transform.position, true);
        }
    }

    void SetupNewBoard()
    {
        int[,] solve;
        // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0: solve = solution; break;
            case 1: solve = solution2; break;
            case 2: solve = solution3; break;
            default: solve = solution; break;
        }

        cards_values = new CardOrValue[9, 9];
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                // Spacing is 1.2 units centred on the parent: x = 0 gives -4.8, x = 8 gives 4.8.
                float x_pos = (x - 4) * 1.2f;
                float y_pos = (y - 4) * 1.2f;

                cards_values[x, y] = new CardOrValue();
                cards_values[x, y].value = solve[x, y];
                cards_values[x, y].obj = Instantiate(numberType, canvas.transform);
                cards_values[x, y].obj.transform.localPosition = new Vector3(x_pos, y_pos, 0);
                cards_values[x, y].obj.GetComponent<TextMeshProUGUI>().SetText(solve[x, y].ToString());
            }
        }


        // A draw can repeat a cell, replacing its earlier slot, so between one and seven cells end
        // up empty.
        for (int num_empty = 0; num_empty < 7; num_empty++)
        {
            int r_x;
            int r_y;
            r_x = UnityEngine.Random.Range(0, 9);
            r_y = UnityEngine.Random.Range(0, 9);
            cards_values[r_x, r_y].value = 0;
            Destroy(cards_values[r_x, r_y].obj);
            // Slots go under board, not canvas, at half scale.
            cards_values[r_x, r_y].obj = Instantiate(sudokuCardSlotType, board.transform);

            float x_pos = (r_x - 4) * 1.2f;
            float y_pos = (r_y - 4) * 1.2f;

            cards_values[r_x, r_y].obj.transform.localPosition = new Vector3(x_pos, y_pos, 0);
            cards_values[r_x, r_y].obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            // The slot's coordinates and owner route its card events back to this cell.
            SudokuCardSlot slot = cards_values[r_x, r_y].obj.GetComponent<SudokuCardSlot>();
            slot.slotX = r_x;
            slot.slotY = r_y;
            slot.sudoku = this;
        }
    }

    /// <summary>
    /// A cell with a fixed value refuses the card by passing it to Yeet without storing it.
    /// </summary>
    public void AddCard(Card card, int x, int y)
    {
        if (cards_values[x, y].value > 0)
        {
            card.Yeet();
            return;
        }

        cards_values[x, y].card = card;
        if (IsValidSolution())
        {
            OnSudokuFinished();
        }
    }

    /// <summary>
    /// Clearing the reference makes the next check treat the cell as missing again.
    /// </summary>
    public void RemoveCard(int x, int y)
    {
        if (cards_values[x, y].card != null)
        {
            cards_values[x, y].card = null;
        }
    }

    /// <summary>
    /// Calls ClearSlot on each slot before destroying the cell objects, then destroys this
    /// GameObject, which ends the card countdown.
    /// </summary>
    void OnSudokuFinished()
    {
        foreach (var item in cards_values)
        {
            if (item.obj != null)
            {
                var cardSlotElement = item.obj.GetComponent<SudokuCardSlot>();
                if (cardSlotElement != null)
                {
                    cardSlotElement.ClearSlot();
                }
                Destroy(item.obj);
            }
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// True only when every cell has a number and each row, column and region holds 1 to 9. Columns
    /// are collected during the row pass and checked after it, regions last; the first failure logs
    /// and returns false.
    /// </summary>
    bool IsValidSolution()
    {
        TrackedValues[] columns = new TrackedValues[9];
        for (int i = 0; i < 9; i++)
        {
            columns[i] = new TrackedValues();
        }

        for (int row = 0; row < 9; row++)
        {
            var trackedValue = new TrackedValues();

            for (int col = 0; col < 9; col++)
            {
                var cardValuePair = cards_values[col, row];
                
                // A cell counts as missing when it is emptied and its card tests false, such as
                // after RemoveCard.
                if (cardValuePair == null || (cardValuePair.card == false && cardValuePair.value == 0))
                {
                    Debug.Log("Missing a card at [" + col + ", " + row + "]");
                    return false;
                }
                else if (cardValuePair.value > 0)
                {
                    // Numbers 1 to 9 map to indices 0 to 8, e.g. 5 sets index 4.
                    trackedValue.SetValue(cardValuePair.value - 1);
                    columns[col].SetValue(cardValuePair.value - 1);
                }
                else if (cardValuePair.card)
                {
                    trackedValue.SetValue(cardValuePair.card.number - 1);
                    columns[col].SetValue(cardValuePair.card.number - 1);
                }
                else
                {
                    Debug.Log("REALLY Missing a card at [" + col + ", " + row + "]");
                    return false;
                }
            }

            // With nine cells and nine required values, any duplicate leaves some value unset.
            if (trackedValue.HasAllValues() == false)
            {
                Debug.Log("Missing all values in row " + row);
                return false;
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (columns[i].HasAllValues() == false)
            {
                Debug.Log("Missing all values in column " + i);
                return false;
            }
        }

        for (int row = 0; row < 3; row++)
        {
            for (int col = 0; col < 3; col++)
            {
                if (IsValidRegion(row * 3, col * 3) == false)
                {
                    Debug.Log("Missing all values in region [" + row + ", " + col + "]");
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Checks the 3x3 block whose first corner is (x, y) with the same missing-cell rules as
    /// IsValidSolution.
    /// </summary>
    bool IsValidRegion(int x, int y)
    {
        // A start above 6 would run past index 8.
        if (x > 6 || y > 6)
        {
            return false;
        }

        var valuesInRegion = new TrackedValues();
        for (int row = y; row < y + 3; row++)
        {
            for (int col = x; col < x + 3; col++)
            {
                var cardValuePair = cards_values[col, row];
                if (cardValuePair == null || (cardValuePair.card == false && cardValuePair.value == 0))
                {
                    return false;
                }
                else if (cardValuePair.value > 0)
                {
                    valuesInRegion.SetValue(cardValuePair.value - 1);
                }
                else if (cardValuePair.card)
                {
                    valuesInRegion.SetValue(cardValuePair.card.number - 1);
                }
                else
                {
                    return false;
                }
            }
        }

        return valuesInRegion.HasAllValues();
    }

    /// <summary>
    /// obj is the cell's text or slot object, value its fixed number or 0, card the card placed in
    /// its slot.
    /// </summary>
    class CardOrValue
    {
        public GameObject obj;
        public Card card;
        public int value;
    }

    class TrackedValues
    {
        bool[] value;

        public TrackedValues()
        {
            value = new bool[9];
        }

        /// <summary>
        /// Out-of-range numbers such as 0 or 10 mark nothing, so HasAllValues later fails.
        /// </summary>
        public void SetValue(int index)
        {
            if (index >= 0 && index <= 8)
            {
                value[index] = true;
            }
        }

        public bool HasAllValues()
        {
            for (int i = 0; i < 9; i++)
            {
                if (value[i] == false)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
