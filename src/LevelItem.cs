/*
 * Holds the UI for one level entry: level and best-score labels, plus star sprites.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
    public UILabel levelLabel;
    public UILabel bestScoreLabel;
    public UISprite[] starSpr;
}
