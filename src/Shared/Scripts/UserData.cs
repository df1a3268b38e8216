/*
 * Keeps the player's coins, level and experience in PlayerPrefs and shows them on text meshes and
 * an experience bar. Awake seeds defaults on first run, loads the saved values and keeps the
 * object across scene loads. AddCoins and AddExperience change and save the totals. Update then
 * animates the shown count, fluxCoins, up toward coins while playing the first audioInfo clip.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UserData : MonoBehaviour
{
	public TextMesh coinText;

	public TextMesh levelText;

	public TextMesh expText;

	public SpriteRenderer expBar;

	public AudioInfo[] audioInfo;

	[HideInInspector()]
	public float coins;

	[HideInInspector()]
	public float fluxCoins;

	[HideInInspector()]
	public int level;

	[HideInInspector()]
	public float experience;

	[HideInInspector()]
	public float lastLevelExperience;

	[HideInInspector()]
	public float experienceToLevel;

	[HideInInspector()]
	public int incrementMuliplier;

	[HideInInspector()]
	public float expBarLevel;

	public UserData()
	{
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// A missing Coins key is taken as the first run and seeds 1000 coins, level 1 and a first
		// threshold of 1000.
		if (!PlayerPrefs.HasKey("Coins"))
		{
			PlayerPrefs.SetFloat("Coins", 1000);
			PlayerPrefs.SetInt("Level", 1);
			PlayerPrefs.SetFloat("Experience", 0);
			PlayerPrefs.SetFloat("LastLevelExperience", 0);
			PlayerPrefs.SetFloat("ExperienceToLevel", 1000);
		}
		coins = PlayerPrefs.GetFloat("Coins");
		level = PlayerPrefs.GetInt("Level");
		experience = PlayerPrefs.GetFloat("Experience");
		lastLevelExperience = PlayerPrefs.GetFloat("LastLevelExperience");
		experienceToLevel = PlayerPrefs.GetFloat("ExperienceToLevel");
		fluxCoins = coins;
		float levelExperience = experience - lastLevelExperience;
		float levelSpan = experienceToLevel - lastLevelExperience;
		// Bar scale is the fraction of the current level span times 148.5: experience 1500 between
		// 1000 and 2000 gives 0.5 and a scale of 74.25.
		float barWidth = levelExperience / levelSpan * 148.5f;
		Vector3 localScale = expBar.transform.localScale;
		localScale.x = barWidth;
		expBar.transform.localScale = localScale;
		expBarLevel = levelExperience / levelSpan;
		UpdateUserInfo();
	}

	public virtual void Update()
	{
		if (fluxCoins < coins)
		{
			// incrementMuliplier is coins per second and is set by AddCoins to speed times 10.
			fluxCoins = Mathf.MoveTowards(fluxCoins, coins, incrementMuliplier * Time.deltaTime);
			coinText.text = fluxCoins.ToString("n2");
			if (!audio.isPlaying)
			{
				if (0 < audioInfo.Length && audio.clip != audioInfo[0].audioClip)
				{
					audio.clip = audioInfo[0].audioClip;
					audio.volume = audioInfo[0].audioVolume;
				}
				audio.Play();
			}
		}
		// A drop in coins is shown at once rather than animated down.
		if (coins < fluxCoins)
		{
			fluxCoins = coins;
		}
		if (fluxCoins == coins && audio.loop)
		{
			audio.loop = false;
		}
	}

	public virtual void AddCoins(float amount, bool increment, int speed)
	{
		coins += amount;
		incrementMuliplier = speed * 10;
		PlayerPrefs.SetFloat("Coins", coins);
		// When increment is false the display jumps to the new total, so Update has nothing to
		// animate.
		if (!increment)
		{
			fluxCoins = coins;
		}
		UpdateUserInfo();
	}

	public virtual void AddExperience(float amount)
	{
		experience += amount;
		PlayerPrefs.SetFloat("Experience", experience);
		// Reaching the threshold doubles the next one; one call raises the level by at most one.
		if (experience >= experienceToLevel)
		{
			level++;
			lastLevelExperience = experienceToLevel;
			experienceToLevel *= 2;
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetFloat("LastLevelExperience", lastLevelExperience);
			PlayerPrefs.SetFloat("ExperienceToLevel", experienceToLevel);
		}
		UpdateUserInfo();
		float levelExperience = experience - lastLevelExperience;
		float levelSpan = experienceToLevel - lastLevelExperience;
		float barWidth = levelExperience / levelSpan * 148.5f;
		Vector3 localScale = expBar.transform.localScale;
		localScale.x = barWidth;
		expBar.transform.localScale = localScale;
		expBarLevel = levelExperience / levelSpan;
	}

	public virtual void UpdateUserInfo()
	{
		// Shows fluxCoins, so after an animated AddCoins the text keeps the old amount until
		// Update counts it up.
		coinText.text = fluxCoins.ToString("n2");
		levelText.text = level.ToString();
		expText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(experience.ToString("n0"), " / "), experienceToLevel.ToString("n0"));
	}

	public virtual void Main()
	{
	}
}
