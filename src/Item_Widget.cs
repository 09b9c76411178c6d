/*
 * An Item that adds an original cost, a spine name and a vector.
 */
using UnityEngine;

public class Item_Widget : Item {
    public string orgCost;
    public string spineName;
    public Vector3 v3;
}
