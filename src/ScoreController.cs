/*
 * Keeps the score state for the game and mirrors every change onto four UI text fields through the
 * property setters. Start registers the static instance and zeroes the values through those
 * setters, so the labels refresh at once. Hit callbacks change the current score, multiplier and
 * combo. Bad and normal hits first bank the current score times the multiplier into the total,
 * which is also copied to ScoreContainer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    [SerializeField] private Text _currentScoreCounter;
    [SerializeField] private Text _multiplierCounter;
    [SerializeField] private Text _totalScoreCounter;
    [SerializeField] private Text _comboCounter;

    /// <summary>
    /// Set in Start, so other scripts see null until this component has started.
    /// </summary>
    private static ScoreController _instance;

    public static ScoreController instance
    {
        get { return _instance; }
    }

    private int _totalScore;
    private int _combo;
    private float _multiplier = 1f;
    private int _currentScore = 100;

    void Start ()
    {
        _instance = this;
        // The chained assignment runs all three setters, so every label is rewritten even though
        // the fields already start at zero.
        combo = totalScore = currentScore = 0;
        multiplier = 1f;
        UpdateTotalScore();
    }
    
    public float multiplier
    {
        get { return _multiplier; }
        set
        {
            _multiplier = value;
            // The ".0#" format shows 1 as "1.0" and 1.25 as "1.25".
            _multiplierCounter.text = _multiplier.ToString(".0#");
        }
    }
    
    public int currentScore
    {
        get { return _currentScore; }
        set
        {
            _currentScore = value;
            _currentScoreCounter.text = _currentScore.ToString();
        }
    }
    
    public int totalScore
    {
        get { return _totalScore; }
        set
        {
            _totalScore = value;
            ScoreContainer.totalScore = _totalScore;
            _totalScoreCounter.text = _totalScore.ToString();
        }
    }
    
    public int combo
    {
        get { return _combo; }
        set
        {
            _combo = value;
            _comboCounter.text = value.ToString();
        }
    }

    public void OnMissedHit()
    {
        OnBadResult();
    }

    public void OnHitNothing()
    {
        OnBadResult();
        
        AudioClip missedHitSound = AudioClip.Create("missedHit", 1, 1, 44100, false);
    }

    public void OnBadResult()
    {
        UpdateTotalScore();
        multiplier = 1f;
        combo = 0;
        currentScore = 0;
    }

    public void OnPerfectHit()
    {
        // A perfect hit does not bank anything. Three perfect hits after a reset give multiplier
        // 1.3, current score 300 and combo 3, and the next bad hit banks (int)(300*1.3) = 390.
        multiplier += 0.1f;
        currentScore += 100;
        combo++;
        WomboComboShower.instance.ShowCombo(combo);
    }

    public void OnNormalHit(float hitPercent)
    {
        UpdateTotalScore();
        multiplier = 1f;
        // A hitPercent of 0.856 gives 86, because Convert.ToInt32 rounds instead of truncating.
        currentScore = Convert.ToInt32(hitPercent * 100f);
        combo = 0;
    }

    public void UpdateTotalScore()
    {
        // The cast truncates the product, so a fractional part from the multiplier is dropped.
        totalScore += (int)(currentScore * multiplier);
    }
}
