/*
 * Shows short feedback messages in one text field and restarts a single animator state each time.
 * Other scripts reach it through a static instance set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WomboComboShower : MonoBehaviour 
{
	private static WomboComboShower _instance;

	public static WomboComboShower instance
	{
		get { return _instance; }
	}
	
	public Animator animator;

	public Text wombotext;

	void Start () 
	{
		_instance = this;
	}

	public void ShowCombo(int comboCount)
	{
		wombotext.text = "Perfect Hit! " + "COMBO " + comboCount;
		// Layer -1 and normalized time 0 replay the state from its start, even when it is already
		// playing.
		animator.Play("wombo_combo", -1, 0f);
	}
	
	public void ShowMiss()
	{
	}
	
	public void ShowGreetingsComplete()
	{
		wombotext.text = "Nice!!~";
		animator.Play("wombo_combo", -1, 0f);
	}

	public void ShowHitPercent(float hitPercent)
	{
		// A hitPercent of 0.856 shows "Hit 86%", because Convert.ToInt32 rounds.
		var percent = System.Convert.ToInt32(hitPercent*100f);
		wombotext.text = "Hit " + percent + "%";
		animator.Play("wombo_combo", -1, 0f);
	}
}
