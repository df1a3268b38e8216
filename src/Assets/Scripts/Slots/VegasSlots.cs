/*
 * Runs a five-reel, three-row slot machine: it builds reels of random icon sprites, scrolls them
 * to a precomputed stop, and scores paylines, scatters and bonus icons, then drives free spins and
 * a pick-style bonus round. A spin settles its outcome up front: Spin charges the bet,
 * GenerateNewReels rebuilds every reel with the previous faces at the bottom, and CalculatePayout
 * scores the new faces before anything moves. Update moves the reels each frame and calls StopReel
 * as each arrives; the stop of reel 4 pays out and starts effects, free spins or the bonus. The
 * balance lives in a UserData component found by the Player tag, and UI objects receive values
 * through SendMessage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ExecuteInEditMode makes Awake and Update run in the editor too, so reels are built and rebuilt
/// there as well as in play.
/// </summary>
[ExecuteInEditMode]
[System.Serializable]

public class VegasSlots : MonoBehaviour
{
	
	public GameObject uiSlots;
	public GameObject uiBonus;
	public GameObject miniGamesManager;
	public ParticleSystem coinShower;
	public AudioSource specialAudio;
	public GameObject scatterObject;
	public TextMesh scatterCountObject;
	/// <summary>
	/// Bet per line, indexed by currentBet; index 3 gives 1, the default. The total bet is this
	/// value times lineCount.
	/// </summary>
	public float[] betAmounts = new float[]{0.10f, 0.25f, 0.50f, 1, 2, 5, 10, 15, 20, 25, 50, 100, 150, 200, 250, 300, 500, 1000};
	public PayoutOrder payoutOrder;
	/// <summary>
	/// Slot count of reel 0; reel i gets iconsPerReel + i * iconsPerReelDifference slots, so each
	/// reel to the right is longer, travels farther at the same speed and stops later.
	/// </summary>
	[Range(3, 100)]
	public int iconsPerReel;
	[Range(3, 20)]
	public int iconsPerReelDifference;
	[Range(0, 5)]
	public float iconSize;
	[Range(50, 200)]
	public float spinSpeed;
	/// <summary>
	/// Distance a reel overshoots below its stop; once stopped, Update lerps it back up at
	/// reboundSpeed.
	/// </summary>
	[Range(0, 5)]
	public int reboundAmount;
	[Range(0, 50)]
	public int reboundSpeed;
	[Range(0, 20)]
	public int scatterSize;
	/// <summary>
	/// Highest index into betAmounts reachable through IncreaseBet, DecreaseBet and MaxBet; the
	/// range keeps it inside the 18 entries.
	/// </summary>
	[Range(3, 17)]
	public int maxBet;
	/// <summary>
	/// Icon catalogue; slot IDs, faceIcons values and payout IDs all index into it.
	/// </summary>
	public IconInfo[] iconInfo;
	public AudioInfo[] audioInfo;
	public LinesInfo linesInfo;
	public ButtonInfo[] buttonInfo;
	public DisplayInfo[] displayInfo;
	public BonusInfo bonusInfo;
	/// <summary>
	/// Index into betAmounts, held as a float and cast on every use; saved to and read from
	/// PlayerPrefs as an int.
	/// </summary>
	private float currentBet = 3;
	[HideInInspector]
	public bool spinning = false;
	[HideInInspector]
	public ReelInfo[] reelInfo;
	[HideInInspector]
	public GameObject lines;
	[HideInInspector]
	public int tempBonusState = 0;
	[HideInInspector]
	public int tempScatter = 0;
	private UserData userData;
	
	/// <summary>
	/// World points of the 15 visible slots, index reel * 3 + row with row 0 at the top, used to
	/// draw paylines.
	/// </summary>
	private Vector3[] linePositions = new Vector3[15];
	private bool displayWinningEffects = false;
	private bool scatterSpinning = false;
	private bool generatingLine = false;
	private bool showPayTable = false;
	private bool inBonusGame = false;
	private bool iconsSet = false;
	private int prevIconCount;
	private int scattersLeft;
	private float bonusWinnings;
	private int lineCount;
	private int[] prevFaceIcons;
	/// <summary>
	/// Icon IDs of the visible grid, index reel * 3 + row, row 0 being the top slot; each line's
	/// lineNumbers index into this array.
	/// </summary>
	private int[] faceIcons;
	/// <summary>
	/// slotOrder index behind each entry of faceIcons.
	/// </summary>
	private int[] faceSprites;
	/// <summary>
	/// Current reel speed, eased toward spinSpeed while spinning and reset to 0 when the last reel
	/// stops.
	/// </summary>
	private float curSpinSpeed = 0;
	/// <summary>
	/// Seconds left before EngageScatters fires the next free spin.
	/// </summary>
	private float scatterTimer = 0;
	private float effectsTimer = 0;
	private float totalPayout = 0;
	private float targetPos;
	/// <summary>
	/// Target alpha for the bonus fade objects: 1 shows the slot scene, 0 hides it during a bonus.
	/// </summary>
	private float fadeValue = 1;
	/// <summary>
	/// Bonus selections remaining in the pick round.
	/// </summary>
	private int picks;
	
	/// <summary>
	/// Set on a touch's Began phase and cleared on Ended or Canceled, so one held touch counts as
	/// one click.
	/// </summary>
	private bool touching = false;
	
	/// <summary>
	/// These push current values to uiSlots by message name, so the receiver needs a handler with
	/// each exact name.
	/// </summary>
	public void CurrentBet ()
	{
		uiSlots.SendMessage("CurrentBet", betAmounts[(int)currentBet]);
	}
	
	public void LineCount ()
	{
		uiSlots.SendMessage("LineCount", lineCount);
	}
	
	public void TotalBet ()
	{
		// Example: 20 lines at bet index 3 give 20 * 1 = 20.
		float totalBet = lineCount * betAmounts[(int)currentBet];
		uiSlots.SendMessage("TotalBet", totalBet);
	}
	
	public void TotalPayout ()
	{
		uiSlots.SendMessage("TotalPayout", totalPayout);
	}
	
	public void Coins ()
	{
		uiSlots.SendMessage("Coins", userData.coins);
	}
	
	public void Level ()
	{
		uiSlots.SendMessage("Level", userData.level);
	}
	
	public void ExpBarLevel ()
	{
		uiSlots.SendMessage("ExpBarLevel", userData.expBarLevel);
	}
	
	/// <summary>
	/// Restores the saved bet index and line count, defaulting to every line. Reels are built
	/// before iconsSet becomes true, so the first faces are random rather than copied from
	/// prevFaceIcons, and each reel is moved straight to its stop so those faces show at once.
	/// GenerateLineInfo reads live sprite positions, so it must follow that move. Without a
	/// Player-tagged UserData, userData stays null and Spin refuses to run.
	/// </summary>
	public void Awake ()
	{
		if (PlayerPrefs.HasKey("currentBet"))
			currentBet = PlayerPrefs.GetInt("currentBet");
		if (PlayerPrefs.HasKey("lineCount"))
			lineCount = PlayerPrefs.GetInt("lineCount");
		else lineCount = linesInfo.lineInfo.Length;
		if (GameObject.FindWithTag("Player"))
			userData = GameObject.FindWithTag("Player").GetComponent<UserData>();
		
		scatterObject.SetActive(false);
		bonusInfo.bonusInfoParent.SetActive(false);
		coinShower.enableEmission = false;
		GenerateNewReels();
		for (int i = 0; i < reelInfo.Length; i++)
			RepositionReel(i, reelInfo[i].targetPosition);
		GenerateLineInfo();
		UpdateText();
		iconsSet = true;
		fadeValue = 1;
	}
	
	/// <summary>
	/// Each frame this handles input, fades, reel motion, win effects, free-spin timing and the
	/// rebound, in that order.
	/// </summary>
	public void Update ()
	{
		// Rebuilds the reels whenever iconsPerReel changes, including in the editor.
		if (prevIconCount != iconsPerReel) 
			GenerateNewReels();
		
		// Mouse clicks are ignored while touches exist, so a touch that also raises a mouse event
		// is handled once.
		if (Input.GetMouseButtonDown(0) && Input.touchCount == 0)
		{
			if (!inBonusGame)
				Click(Input.mousePosition);
			if (inBonusGame)
			{
				if (picks > 0)
					ClickBonus(Input.mousePosition);
			}
		}
		
		if (Input.touchCount > 0 && !touching)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began && !touching)
			{
				touching = true;
				if (!inBonusGame)
					Click(Input.GetTouch(0).position);
				if (inBonusGame)
				{
					if (picks > 0)
						ClickBonus(Input.GetTouch(0).position);
				}
			}	
		}
		
		if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
		{
			if (touching)
				touching = false;
		}
		
		// Moves each fade object's alpha toward fadeValue by at most one unit per second, so a
		// full fade takes about a second.
		foreach (SpriteRenderer spr in bonusInfo.fadeObjects)
		{
			if (spr.color.a != fadeValue)
			{
				Color newCol = spr.color;
				newCol.a = Mathf.MoveTowards(spr.color.a, fadeValue, Time.deltaTime);
				spr.color = newCol;
			}
		}
		
		// Bonus music volume tracks 1 - fadeValue, rising as the slot scene fades out.
		if (inBonusGame && bonusInfo.bonusBackground.audio.volume != 1 - fadeValue)
			bonusInfo.bonusBackground.audio.volume = Mathf.MoveTowards(bonusInfo.bonusBackground.audio.volume, 1 - fadeValue, Time.deltaTime);
		
		if (spinning) 
		{
			// Lerp with deltaTime eases the speed up: each frame closes that share of the gap to
			// spinSpeed.
			curSpinSpeed = Mathf.Lerp(curSpinSpeed, spinSpeed, Time.deltaTime);
			for (int i = 0; i < 5; i++) 
			{
				if (reelInfo[i].spinning) 
				{
					// Each spinning reel moves down toward its stop minus reboundAmount;
					// MoveTowards clamps to that point, so the equality test below is reached
					// exactly.
					float newYPos = Mathf.MoveTowards(reelInfo[i].reel.transform.position.y, reelInfo[i].targetPosition - reboundAmount, curSpinSpeed * Time.deltaTime);
					Vector3 newPos = reelInfo[i].reel.transform.position;
					newPos.y = newYPos;
					reelInfo[i].reel.transform.position = newPos;
				}
				// StopReel runs once per reel because it clears the reel's flag; with equal icon
				// heights reel 4 has the most slots, travels farthest and arrives last.
				if (reelInfo[i].reel.transform.position.y == reelInfo[i].targetPosition - reboundAmount && reelInfo[i].spinning == true)
					StopReel(i);
			}
		}
		
		if (displayWinningEffects) 
		{
			// The coin shower runs while userData.fluxCoins differs from userData.coins and stops
			// once they match.
			if (userData.fluxCoins != userData.coins && coinShower.enableEmission == false)
				coinShower.enableEmission = true;
			if (userData.fluxCoins == userData.coins && coinShower.enableEmission == true)
				coinShower.enableEmission = false;
			effectsTimer += Time.deltaTime;
			// Winning lines blink on a one-second cycle: shown for the first 0.75 seconds, hidden
			// for the rest.
			foreach (LineInfo line in linesInfo.lineInfo)
			{
				if (line.winner)
				{
					if (effectsTimer < 0.75f)
					{
						if (!line.lineParent.activeSelf)
						{
							line.lineParent.SetActive(true);
						}
					}
					if (effectsTimer > 0.75f)
					{
						if (line.lineParent.activeSelf)
							line.lineParent.SetActive(false);
						if (effectsTimer >= 1)
							effectsTimer = 0;
					}
				}
			}
		}
			
		// Free spins count down only outside the bonus and when the last spin did not trigger one.
		if (scattersLeft > 0) 
		{
			if (scatterCountObject.text != scattersLeft.ToString())
				scatterCountObject.text = scattersLeft.ToString();
			if (!inBonusGame && tempBonusState == 0) 
				EngageScatters();
		}
		
		// Rebound: a stopped reel below its stop closes a share of reboundSpeed * deltaTime of the
		// gap each frame, so it slows as it nears targetPosition.
		for (int k = 0; k < reelInfo.Length; k++)
		{
			if (!reelInfo[k].spinning && reelInfo[k].reel.transform.position.y < reelInfo[k].targetPosition)
			{
				float newYPos = Mathf.Lerp(reelInfo[k].reel.transform.position.y, reelInfo[k].targetPosition, reboundSpeed * Time.deltaTime);
				Vector3 newPos = reelInfo[k].reel.transform.position;
				newPos.y = newYPos;
				reelInfo[k].reel.transform.position = newPos;
			}
		}
	}
	
	/// <summary>
	/// Coroutine that plays an icon's frames once for slot s of reel r if StopReel marked it with
	/// canAnimate. Between frames it waits animatedFramesPerSecond seconds, used directly as the
	/// delay. After the wait on the last frame it restores frame 0 and clears canAnimate, so a win
	/// plays once. If a new spin starts, the loop stops waiting and runs through the remaining
	/// frames in one pass without restoring frame 0.
	/// </summary>
	public IEnumerator CheckForAnimatedIcons (int r, int s)
	{
		SlotInfo info = reelInfo[r].slotOrder[s];
		if (info.canAnimate && iconInfo[info.ID].spriteAnimation.Length > 0)
		{
			for (int i = 0; i < iconInfo[info.ID].spriteAnimation.Length; i++)
			{
				if (iconInfo[info.ID].spriteAnimation[i] != null && info.sprite)
					info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[i];
				if (!spinning)
				{
					yield return new WaitForSeconds(iconInfo[info.ID].animatedFramesPerSecond);
					if (!spinning && i == iconInfo[info.ID].spriteAnimation.Length - 1)
					{
						info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[0];
						info.canAnimate = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes every display by name: a DisplayInfo whose functionType is X reaches UpdateX on
	/// this object, such as UpdateLineCount or UpdateTotalBet, with its TextMesh.
	/// </summary>
	public void UpdateText ()
	{
		foreach (DisplayInfo info in displayInfo)
			gameObject.SendMessage("Update" + info.functionType, info.textObject);
	}
	
	public void UpdateLineCount (TextMesh text)
	{
		text.text = lineCount.ToString();
	}
	
	public void UpdateBetAmount (TextMesh text)
	{
		text.text = betAmounts[(int)currentBet].ToString();
	}
	
	public void Lobby ()
	{
		Application.LoadLevel("Lobby");
	}
	
	public void PayTable ()
	{
		showPayTable = true;
	}
	
	public void HidePayTable()
	{
		showPayTable = false;
	}
	
	/// <summary>
	/// Shows an empty text rather than 0 when the last spin paid nothing.
	/// </summary>
	public void UpdateTotalWin (TextMesh text)
	{
		if (totalPayout == 0)
			text.text = string.Empty;
		else text.text = totalPayout.ToString();
	}
	
	public void UpdateTotalBet (TextMesh text)
	{
		float totalBet = lineCount * betAmounts[(int)currentBet];
		text.text = totalBet.ToString();
	}
	
	/// <summary>
	/// Grays the buttons that change the game while the reels run; pay table, lobby and settings
	/// stay lit. The color check skips buttons already gray.
	/// </summary>
	public void DarkenButtons ()
	{
		foreach (ButtonInfo button in buttonInfo)
		{
			if (button.functionType != ButtonInfo.FunctionType.PayTable && button.functionType != ButtonInfo.FunctionType.Lobby && button.functionType != ButtonInfo.FunctionType.Settings)
			{
				if (button.sprite != null && button.sprite.GetComponent<SpriteRenderer>().material.color != Color.gray)
				{
					button.sprite.GetComponent<SpriteRenderer>().material.color = Color.gray;
				}
			} 
		}
	}
	
	/// <summary>
	/// Restores every button to white, including those DarkenButtons left alone.
	/// </summary>
	public void LightenButtons ()
	{
		foreach (ButtonInfo button in buttonInfo)
		{
			if (button.sprite != null && button.sprite.GetComponent<SpriteRenderer>().material.color != Color.white)
			{
				button.sprite.GetComponent<SpriteRenderer>().material.color = Color.white;
			} 
		}
	}
	
	/// <summary>
	/// While the pay table is open, any click only closes it. Otherwise a 100-unit raycast from the
	/// main camera must hit a collider on a button sprite. Spin goes through ExternSpin because it
	/// needs the bet as an argument; other function types are sent by name, so each enum name must
	/// match a method here such as MaxBet or IncreaseLines.
	/// </summary>
	public void Click (Vector3 position)
	{
		if (showPayTable)
		{
			HidePayTable();
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit, 100.0f))
		{
			foreach (ButtonInfo button in buttonInfo)
			{
				if (button.sprite == hit.transform.gameObject)
				{
					if (button.functionType == ButtonInfo.FunctionType.Spin)
						ExternSpin();
					else gameObject.SendMessage(button.functionType.ToString());
				}
			}
		}
	}
	
	/// <summary>
	/// Raycasts from the bonus camera; an object tagged Item with a BonusObjectValue counts as one
	/// pick. Its value joins bonusWinnings, its sprite and collider are disabled so it cannot be
	/// picked twice, and CheckPicks ends the round once picks reaches 0. Update calls this only
	/// while picks is above 0.
	/// </summary>
	public void ClickBonus (Vector3 position)
	{
		Ray ray = bonusInfo.bonusCamera.ScreenPointToRay(position);	
		RaycastHit hit = new RaycastHit();	
		if (Physics.Raycast(ray, out hit, 100.0f))
		{
			if (hit.transform.tag == "Item")
			{
				if (audioInfo.Length > 6 && audioInfo[6].audioClip)
				{
					bonusInfo.bonusCamera.audio.volume = audioInfo[6].audioVolume;
					bonusInfo.bonusCamera.audio.PlayOneShot(audioInfo[6].audioClip);
				}
				
				bonusWinnings+=hit.collider.GetComponent<BonusObjectValue>().Value;
				hit.collider.GetComponent<BonusObjectValue>().displayValue = true;
				hit.collider.GetComponent<SpriteRenderer>().enabled = false;
				hit.collider.enabled = false;
				picks--;
				bonusInfo.bonusAmountText.text = picks.ToString();
				StartCoroutine(CheckPicks());
				
				BonusObjectValue objVal = hit.collider.GetComponent<BonusObjectValue>();
				Vector3 pos = bonusInfo.bonusCamera.WorldToScreenPoint(objVal.transform.position);
				uiBonus.SendMessage("SetLabelStr", objVal.Value);
				uiBonus.SendMessage("ShowLabel", pos);
			}	
		}
	}
	
	/// <summary>
	/// Order matters: the current faces are saved before the reels are destroyed,
	/// UpdateIconsPerReel copies them into the lowest three slots of each new reel, and only then
	/// does PopulateFaceIcons read the new faces from the top three slots.
	/// </summary>
	public void GenerateNewReels ()
	{
		StorePreviousFaceIcons();
		RemovePreviousReels();
		UpdateAmountOfReels();
		UpdateIconsPerReel();
		PopulateFaceIcons();
	}
	
	/// <summary>
	/// Selects every line and the bet at index maxBet, then spins; both settings stay after the
	/// spin.
	/// </summary>
	public void MaxBet ()
	{
		if (!spinning && !inBonusGame && !scatterSpinning)
		{
			lineCount = linesInfo.lineInfo.Length;
			currentBet = maxBet;
			Spin(lineCount * betAmounts[(int)currentBet]);
		}
	}
	
	public void ExternSpin ()
	{
		Spin(lineCount * betAmounts[(int)currentBet]);
	}
	
	/// <summary>
	/// Refuses while reels, a bonus or a scatter spin run, without userData, or when Deduction
	/// exceeds coins; Spin(0) is how EngageScatters grants free spins. The bet is charged and
	/// experience added before the reels are rebuilt, and CalculatePayout fixes every win before
	/// any reel moves, so the motion in Update only reveals it.
	/// </summary>
	public void Spin (float Deduction)
	{
		
		if (!spinning && !inBonusGame && !scatterSpinning && userData && !(Deduction > userData.coins))
		{
			effectsTimer = 0;
			totalPayout = 0;
			displayWinningEffects = false;
			coinShower.enableEmission = false;
			DarkenButtons();
			UpdateText();
			if (audioInfo.Length > 0 && audioInfo[0].audioClip)
			{
				this.audio.volume = audioInfo[0].audioVolume;
				this.audio.PlayOneShot(audioInfo[0].audioClip);
			}
			// Setting fluxCoins to the new balance keeps the coin shower, which runs while the two
			// differ, switched off.
			userData.coins-=Deduction;
			userData.fluxCoins = userData.coins;
			userData.AddExperience(betAmounts[(int)currentBet] * lineCount);
			
			GenerateNewReels();
			CalculatePayout();
			
			spinning = true;
			for (int r = 0; r < 5; r++)
			{
				reelInfo[r].spinning = true;
				// Reads audioInfo[1] directly, so audioInfo must hold at least two entries;
				// panLevel 0 plays the reel sound as 2D, ignoring distance.
				reelInfo[r].reel.audio.volume = audioInfo[1].audioVolume;
				reelInfo[r].reel.audio.rolloffMode = AudioRolloffMode.Linear;
				reelInfo[r].reel.audio.panLevel = 0;
			}
		}
	}
	
	/// <summary>
	/// After the first build prevFaceIcons becomes the faceIcons array itself, not a copy; this
	/// holds because UpdateIconsPerReel reads it before PopulateFaceIcons writes faceIcons again.
	/// Before iconsSet the resized array is not read.
	/// </summary>
	public void StorePreviousFaceIcons ()
	{
		System.Array.Resize(ref prevFaceIcons, reelInfo.Length * 3);
		if (iconsSet)
			prevFaceIcons = faceIcons;
	}
	
	/// <summary>
	/// Reads the top three slots of each reel, the ones in view once it rests at targetPosition:
	/// row 0 is the last slot, row 2 the third from last. With iconsPerReel 20 and difference 3,
	/// reel 1 has 23 slots and its rows are slots 22, 21 and 20.
	/// </summary>
	public void PopulateFaceIcons ()
	{
		System.Array.Resize(ref faceIcons, reelInfo.Length * 3);
		System.Array.Resize(ref faceSprites, reelInfo.Length * 3);
		for (int i = 0; i < reelInfo.Length; i++)
		{
			int diff = (i * iconsPerReelDifference);
			faceIcons[i*3] = reelInfo[i].slotOrder[iconsPerReel + diff - 1].ID;
			faceSprites[i*3] = iconsPerReel + diff - 1;
			faceIcons[i*3+1] = reelInfo[i].slotOrder[iconsPerReel + diff - 2].ID;
			faceSprites[i*3+1] = iconsPerReel + diff - 2;
			faceIcons[i*3+2] = reelInfo[i].slotOrder[iconsPerReel + diff - 3].ID;
			faceSprites[i*3+2] = iconsPerReel + diff - 3;
		}
	}
	
	/// <summary>
	/// Scores the faces for the first lineCount lines only; the rest are just cleared. Each line's
	/// winningValue is a multiplier times the per-line bet, and winningIconIDs keeps the row of
	/// each matched reel for StopReel.
	/// </summary>
	public void CalculatePayout ()
	{
		tempBonusState = 0;
		
		foreach (LineInfo line in linesInfo.lineInfo)
		{
			line.lineParent.SetActive(false);
			line.winningValue = 0;
			line.winner = false;
		}
		
		// Scatters count anywhere on the grid; 3 or more give scatterCount * (scatterCount - 2)
		// free spins: 3 gives 3, 4 gives 8, 5 gives 15. Fewer leave tempScatter unchanged, and
		// StopReel clears it after use.
		int scatterCount = 0;
		for (int j = 0; j < faceIcons.Length; j++)
		{
			if (iconInfo[faceIcons[j]].iconType == IconInfo.IconType.Scatter)
				scatterCount++;
			if (j == faceIcons.Length - 1)
			{
				if (scatterCount >= 3)
				{
					tempScatter = scatterCount * (scatterCount - 2);
				}
			}
		}
		
		for (int k = 0; k < lineCount; k++)
		{
			// A line with 3 or more bonus icons sets tempBonusState to that count, later the
			// number of picks; a later qualifying line overwrites it, a later line with fewer
			// leaves it.
			int bonusCount = 0;
			for (int l = 0; l < 5; l++)
			{
				if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[l]]].iconType == IconInfo.IconType.Bonus)
					bonusCount++;
				if (l == 4)
				{
					if (bonusCount >= 3)
					{
						tempBonusState = bonusCount;
						linesInfo.lineInfo[k].winner = true;
					}
				}
			}
			
			// payout.ID is the icon the line pays for and payout.amount how many consecutive reels
			// match it.
			PayoutInfo payout = new PayoutInfo();
			// A leading wild takes the first normal icon to its right as the paying icon, skipping
			// further wilds. If all five are wild, or a bonus or scatter comes first, the wild
			// itself pays. A leading bonus or scatter becomes the ID but pays nothing, since the
			// tiers below accept only normal and wild icons.
			if (payoutOrder == PayoutOrder.fromLeft)
			{
				if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[0]]].iconType != IconInfo.IconType.Wild) payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[0]];
				if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[0]]].iconType == IconInfo.IconType.Wild)
				{
					for (int one = 1; one < 5; one++)
					{
						if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Normal)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[one]];
							one = 4;
							break;
						}
						else if (one < 4 && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Wild)
						{
							continue;
						}
						else if (one == 4 && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Wild)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[0]];
							break;
						}
						else if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Bonus 
									|| iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Scatter)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[0]];
							one = 4;
							break;
						}
					}
				}
				
				// Counts from reel 0 until the next icon is neither the paying icon nor a wild.
				// For W, A, A, W, B with A normal, ID is A and the count stops before B at 4.
				for (int m = 0; m < 5; m++)
				{
					payout.amount++;
					if (payoutOrder == PayoutOrder.fromLeft && m < 4 && payout.ID != faceIcons[linesInfo.lineInfo[k].lineNumbers[m + 1]] && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[m + 1]]].iconType != IconInfo.IconType.Wild)
					{
						m = 4;
						break;
					}
				}  
			}
			
			// Mirror of the left-to-right case, starting at reel 4 and counting toward reel 0.
			if (payoutOrder == PayoutOrder.fromRight)
			{
				if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[4]]].iconType != IconInfo.IconType.Wild) payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[4]];
				if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[4]]].iconType == IconInfo.IconType.Wild)
				{
					for (int one = 3; one > -1; one--)
					{
						if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Normal)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[one]];
							one = 0;
							break;
						}
						else if (one > 0 && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Wild)
						{
							continue;
						}
						else if (one == 0 && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Wild)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[4]];
							break;
						}
						else if (iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Bonus 
							|| iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[one]]].iconType == IconInfo.IconType.Scatter)
						{
							payout.ID = faceIcons[linesInfo.lineInfo[k].lineNumbers[4]];
							one = 0;
							break;
						}
					}
				}
				
				for (int m = 4; m > -1; m--)
				{
					payout.amount++;
					if (m > 0 && payout.ID != faceIcons[linesInfo.lineInfo[k].lineNumbers[m - 1]] && iconInfo[faceIcons[linesInfo.lineInfo[k].lineNumbers[m - 1]]].iconType != IconInfo.IconType.Wild)
					{
						m = 0;
						break;
					}
				}  
			}
			
			// Two of a kind pays only when the icon has a nonzero xTwo; three to five set the win
			// from their tier without that check. Example: xThree of 5 at bet index 3 gives 5 * 1
			// = 5.
			if (payout.amount == 2 && iconInfo[payout.ID].xTwo > 0)
			{
				if (iconInfo[payout.ID].iconType == IconInfo.IconType.Normal || iconInfo[payout.ID].iconType == IconInfo.IconType.Wild)
				{
					linesInfo.lineInfo[k].winningValue = iconInfo[payout.ID].xTwo * betAmounts[(int)currentBet];
					linesInfo.lineInfo[k].winner = true;
					// winningIconIDs lists rows in payout order; for right-to-left lines, entry 0
					// belongs to reel 4.
					linesInfo.lineInfo[k].winningIconIDs = new int[2];
					if (payoutOrder == PayoutOrder.fromLeft)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.firstReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
					}
					if (payoutOrder == PayoutOrder.fromRight)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.fifthReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
					}
				}
			}
			
			if (payout.amount == 3)
			{
				if (iconInfo[payout.ID].iconType == IconInfo.IconType.Normal || iconInfo[payout.ID].iconType == IconInfo.IconType.Wild)
				{
					linesInfo.lineInfo[k].winningValue = iconInfo[payout.ID].xThree * betAmounts[(int)currentBet];
					linesInfo.lineInfo[k].winner = true;
					linesInfo.lineInfo[k].winningIconIDs = new int[3];
					if (payoutOrder == PayoutOrder.fromLeft)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.firstReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
					}
					if (payoutOrder == PayoutOrder.fromRight)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.fifthReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
					}
				}
			}
			
			if (payout.amount == 4)
			{
				if (iconInfo[payout.ID].iconType == IconInfo.IconType.Normal || iconInfo[payout.ID].iconType == IconInfo.IconType.Wild)
				{
					linesInfo.lineInfo[k].winningValue = iconInfo[payout.ID].xFour * betAmounts[(int)currentBet];
					linesInfo.lineInfo[k].winner = true;
					linesInfo.lineInfo[k].winningIconIDs = new int[4];
					if (payoutOrder == PayoutOrder.fromLeft)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.firstReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
						linesInfo.lineInfo[k].winningIconIDs[3] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
					}
					if (payoutOrder == PayoutOrder.fromRight)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.fifthReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
						linesInfo.lineInfo[k].winningIconIDs[3] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
					}
				}
			}
			
			if (payout.amount == 5)
			{
				if (iconInfo[payout.ID].iconType == IconInfo.IconType.Normal || iconInfo[payout.ID].iconType == IconInfo.IconType.Wild)
				{
					linesInfo.lineInfo[k].winningValue = iconInfo[payout.ID].xFive * betAmounts[(int)currentBet];
					linesInfo.lineInfo[k].winner = true;
					linesInfo.lineInfo[k].winningIconIDs = new int[5];
					if (payoutOrder == PayoutOrder.fromLeft)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.firstReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
						linesInfo.lineInfo[k].winningIconIDs[3] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
						linesInfo.lineInfo[k].winningIconIDs[4] = (int)linesInfo.lineInfo[k].LineNumbers.fifthReel;
					}
					if (payoutOrder == PayoutOrder.fromRight)
					{
						linesInfo.lineInfo[k].winningIconIDs[0] = (int)linesInfo.lineInfo[k].LineNumbers.fifthReel;
						linesInfo.lineInfo[k].winningIconIDs[1] = (int)linesInfo.lineInfo[k].LineNumbers.forthReel;
						linesInfo.lineInfo[k].winningIconIDs[2] = (int)linesInfo.lineInfo[k].LineNumbers.thirdReel;
						linesInfo.lineInfo[k].winningIconIDs[3] = (int)linesInfo.lineInfo[k].LineNumbers.secondReel;
						linesInfo.lineInfo[k].winningIconIDs[4] = (int)linesInfo.lineInfo[k].LineNumbers.firstReel;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the reel's flag and plays its stop click; the rest runs only for reel 4, which
	/// arrives last.
	/// </summary>
	public void StopReel (int key)
	{
		reelInfo[key].spinning = false;
		if(audioInfo.Length > 1 && audioInfo[1].audioClip)
			reelInfo[key].reel.audio.PlayOneShot(audioInfo[1].audioClip);
		if (key == 4) 
		{		
			spinning = false;
			curSpinSpeed = 0;
			this.audio.Stop();
			
			// Sums line wins, then marks each winning slot's canAnimate. winningIconIDs[i] is a
			// row, and row r sits at slotOrder[Length - 1 - r]; right-to-left lines map entry i to
			// reel 4 - i. The IDs are then emptied so the same line is not animated again on the
			// next stop.
			float tempCoinCount = 0;
			foreach (LineInfo line in linesInfo.lineInfo)
			{
				if (line.winningValue > 0)
					tempCoinCount+=line.winningValue;
				
				if (line.winner)
				{
					for (int i = 0; i < line.winningIconIDs.Length; i++)
					{
						if (payoutOrder == PayoutOrder.fromLeft)
							reelInfo[i].slotOrder[reelInfo[i].slotOrder.Length - 1 - line.winningIconIDs[i]].canAnimate = true;
						if (payoutOrder == PayoutOrder.fromRight)
							reelInfo[4 - i].slotOrder[reelInfo[4 - i].slotOrder.Length - 1 - line.winningIconIDs[i]].canAnimate = true;
					}
					line.winningIconIDs = new int[0];
				}
			}
			
			// Free spins are added here; EngageScatters counts scatterTimer down, so the first
			// fires 2 seconds after this stop and later ones 3 seconds after each stop. The
			// scatter sound plays only when no bonus triggered too.
			if (tempScatter > 0)
			{
				scatterTimer = 2;
				scattersLeft+=tempScatter;
				tempScatter = 0;
				if(tempBonusState == 0 && specialAudio)
				{
					if(specialAudio.isPlaying)
						specialAudio.Stop();
					specialAudio.volume = audioInfo[2].audioVolume;
					specialAudio.PlayOneShot(audioInfo[2].audioClip);
				}

			}
			
			// Picks equal the bonus icon count, and the mini game starts at once.
			if (tempBonusState > 0) 
			{
				picks = tempBonusState;
				StartBonusMiniGame();
			}
			
			if (tempCoinCount > 0) 
			{
				AddCoins(tempCoinCount,true);
				displayWinningEffects = true;
				
			}
			
			// Buttons stay gray while free spins remain.
			if (scattersLeft == 0) 
				LightenButtons();
			
			// Only the three visible slots of each reel are checked; the coroutine does nothing
			// for slots not marked above.
			for (int i = 0; i < reelInfo.Length; i++)
			{
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 1));
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 2));
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 3));
			}
			
			UpdateText();
		}
	}
	
	/// <summary>
	/// Called each frame from Update while free spins remain. The timer counts down only when idle
	/// and is held at 3 while spinning; once it drops below 0 a free spin runs through Spin(0) and
	/// one spin is used up.
	/// </summary>
	public void EngageScatters ()
	{
		if (!scatterObject.activeSelf)
			scatterObject.SetActive(true);
		if (!spinning && !inBonusGame)
			scatterTimer-=Time.deltaTime;
		if (spinning && scatterTimer != 3)
			scatterTimer = 3;
					
		if (scatterTimer < 0)
		{
			Spin(0);
			scatterTimer = 3;
			scattersLeft--;
			if (scattersLeft == 0) scatterObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hands the bonus to miniGamesManager with the per-line bet. The slot scene fades out through
	/// fadeValue and the reels are hidden. lineCount and currentBet are written to PlayerPrefs,
	/// which Awake reads back when this component starts again.
	/// </summary>
	public void StartBonusMiniGame ()
	{
		inBonusGame = true;
		if (scatterObject.activeSelf) scatterObject.SetActive(false);
		
		if (this.audio.isPlaying)
			this.audio.Stop();
		if(audioInfo.Length > 3)
			specialAudio.PlayOneShot(audioInfo[3].audioClip);
		tempBonusState = 0;
		displayWinningEffects = false;
		coinShower.enableEmission = false;
		for (int i = 0; i < linesInfo.lineInfo.Length; i++) linesInfo.lineInfo[i].lineParent.SetActive(false);
		fadeValue = 0;
		userData.fluxCoins = userData.coins;
		foreach( ReelInfo reel in reelInfo)
			reel.reel.SetActive(false);
		PlayerPrefs.SetInt("lineCount", lineCount);
		PlayerPrefs.SetInt("currentBet", (int)currentBet);
		miniGamesManager.SendMessage("StartMiniGame", betAmounts[(int)currentBet]);
	}
	
	/// <summary>
	/// Restores the slot scene after the external mini game and resumes win effects; no winnings
	/// are added here.
	/// </summary>
	public void EndBonusMiniGame ()
	{
		inBonusGame = false;
		fadeValue = 1;
		displayWinningEffects = true;
		foreach (ReelInfo reel in reelInfo)
			reel.reel.SetActive(true);
		Debug.Log("EndBonusMiniGame");
	}
	
	/// <summary>
	/// Coroutine for the in-scene pick bonus: it shuffles bonusInfo.winningAmounts, plays the bonus
	/// word and, after 3.1 seconds, fades out the slots, starts the bonus music and arms every
	/// item. Item i is worth winningAmounts[i] times the per-line bet, so winningAmounts needs at
	/// least one entry per item. picks must already be set, since it is shown before the wait.
	/// </summary>
	public IEnumerator BonusFade ()
	{
		inBonusGame = true;
		if (scatterObject.activeSelf) scatterObject.SetActive(false);
		
		bonusInfo.bonusAmountText.text = picks.ToString();
		bonusInfo.bonusInfoParent.SetActive(true);
		RandomArrangement(bonusInfo.winningAmounts);
		
		if (this.audio.isPlaying)
			this.audio.Stop();
		if(audioInfo.Length > 3)
			specialAudio.PlayOneShot(audioInfo[3].audioClip);
		bonusInfo.bonusText.animation.Play("ShowBonusWord");
		yield return new WaitForSeconds(3.1f);
		tempBonusState = 0;
		displayWinningEffects = false;
		coinShower.enableEmission = false;
		for (int i = 0; i < linesInfo.lineInfo.Length; i++) linesInfo.lineInfo[i].lineParent.SetActive(false);
		fadeValue = 0;
		userData.fluxCoins = userData.coins;
		foreach( ReelInfo reel in reelInfo)
			reel.reel.SetActive(false);
		
		if(audioInfo.Length > 4)
			specialAudio.PlayOneShot(audioInfo[4].audioClip);
		bonusInfo.bonusBackground.animation.Play("BonusStart");
		
		uiSlots.SendMessage("EnableBonus");
		
		if(audioInfo.Length > 5)
		{
			bonusInfo.bonusBackground.audio.loop = true;
			bonusInfo.bonusBackground.audio.clip = audioInfo[5].audioClip;
			bonusInfo.bonusBackground.audio.Play();
		}
		for (int i = 0; i < bonusInfo.bonusItemInfo.Length; i++)
		{
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().Value = bonusInfo.winningAmounts[i] * betAmounts[(int)currentBet];
		}
	}
	
	/// <summary>
	/// Shuffles in place, so the caller's array changes. Random.Range with integers excludes its
	/// upper bound, so r runs from 0 to i - 1 and every swap moves values[i] to an earlier slot;
	/// arrays of length 0 or 1 stay as they are.
	/// </summary>
	public void RandomArrangement (float[] values)
	{
		for (int i = values.Length - 1; i > 0; i--) 
		{
			int r = Random.Range(0, i);
			float tmp = values[i];
			values[i] = values[r];
			values[r] = tmp;
		}
		
	}
	
	/// <summary>
	/// Started after every pick; only the pick that brings picks to 0 waits a second and then ends
	/// the round.
	/// </summary>
	public IEnumerator CheckPicks ()
	{
		if (picks == 0)
		{
			yield return new WaitForSeconds(1);
			StartCoroutine(EndBonusGame());	
		}
		
	}
	
	/// <summary>
	/// Ends the pick bonus in timed steps: hide the items and reveal every value for 2 seconds,
	/// play the end animation if it exists, then after 1 second fade the slots back in and pay
	/// bonusWinnings through AddCoins, and after another second stop the music and show the reels.
	/// bonusWinnings resets only after it is paid.
	/// </summary>
	public IEnumerator EndBonusGame ()
	{
		picks = 0;
		bonusInfo.bonusInfoParent.SetActive(false);
		for (int i = 0; i < bonusInfo.bonusItemInfo.Length; i++)
		{
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().displayValue = true;
		}
		yield return new WaitForSeconds(2);
		for (int i = 0; i < bonusInfo.bonusItemInfo.Length; i++)
		{
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().displayValue = false;
			bonusInfo.bonusItemInfo[i].valueOpacity = 0;
		}
		
		// The indexer yields no state when there is no BonusEnd clip, so both the animation and
		// the DisableBonus message are skipped.
		if (bonusInfo.bonusBackground.animation["BonusEnd"])
		{
			bonusInfo.bonusBackground.animation.Play("BonusEnd");
			uiSlots.SendMessage("DisableBonus");
		}
		
		if (audioInfo.Length > 7 && audioInfo[7].audioClip)
		{
			specialAudio.audio.volume = audioInfo[7].audioVolume;
			specialAudio.audio.PlayOneShot(audioInfo[7].audioClip);
		}
		inBonusGame = false;
		yield return new WaitForSeconds(1);
		fadeValue = 1;
		AddCoins (bonusWinnings, true);
		displayWinningEffects = true;
		bonusWinnings = 0;
		UpdateText();
		yield return new WaitForSeconds(1);
		if (bonusInfo.bonusBackground.audio.isPlaying) bonusInfo.bonusBackground.audio.Stop();
		foreach( ReelInfo reel in reelInfo)
			reel.reel.SetActive(true);
		uiBonus.SendMessage("ResetAllSlots");
	}
	
	/// <summary>
	/// Wraps from every line back to 1; SetVisuals then shows exactly the active lines.
	/// </summary>
	public void IncreaseLines ()
	{
		if (!spinning && !inBonusGame && !scatterSpinning)
		{
			if (lineCount < linesInfo.lineInfo.Length)
				lineCount++;
			else
				lineCount = 1;
			UpdateText();
			SetVisuals();
		}
	}
	
	/// <summary>
	/// Wraps from 1 up to every line.
	/// </summary>
	public void DecreaseLines ()
	{
		if (!spinning && !inBonusGame && !scatterSpinning)
		{
			if (lineCount > 1) 
				lineCount--;
			else
				lineCount = linesInfo.lineInfo.Length;
			UpdateText();
			SetVisuals();
		}
	}
	
	public void SetVisuals ()
	{
		displayWinningEffects = false;
		for (int i = 1; i < linesInfo.lineInfo.Length + 1; i++)
		{
			if (i <= lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive(true);
			if (i > lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive(false);
		}
	}
	
	/// <summary>
	/// Cycles the bet index through 0 to maxBet, wrapping at both ends together with DecreaseBet.
	/// </summary>
	public void IncreaseBet ()
	{
		if (!spinning && !inBonusGame && !scatterSpinning)
		{
			if (currentBet == maxBet)
				currentBet = 0;
			else currentBet++;
			UpdateText();
		}
	}
	
	public void DecreaseBet ()
	{
		if (!spinning && !inBonusGame && !scatterSpinning)
		{
			if (currentBet == 0)
				currentBet = maxBet;
			else currentBet--;
			UpdateText();
		}
	}
	
	/// <summary>
	/// Must run while the reels sit at their stops, since linePositions come from live sprite
	/// positions: row j of reel i is slot Length - 1 - j, offset by half a sprite width in x and
	/// 0.5 less in z. Each line gets its own material with its color, and lineNumbers turns rows
	/// into faceIcons indices by adding 3 per reel: rows 1,1,1,1,1 become 1, 4, 7, 10, 13. A line
	/// box with x above 0 is drawn from reel 4.
	/// </summary>
	public void GenerateLineInfo ()
	{
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				linePositions[i*3+j] = reelInfo[i].slotOrder[reelInfo[i].slotOrder.Length - 1 - j].sprite.transform.position + new Vector3(reelInfo[i].slotOrder[reelInfo[i].slotOrder.Length - 1 - j].size.x/2,0,-0.5f);
			}
		}
		
		for (int i = 0; i < linesInfo.lineInfo.Length; i++) 
		{
			if (linesInfo.lineInfo[i].lineParent)
			{
				linesInfo.lineInfo[i].lineParent.SetActive(false);
				linesInfo.lineInfo[i].lineParent.renderer.material = new Material(linesInfo.lineShader);
				linesInfo.lineInfo[i].lineParent.renderer.sharedMaterial.color = linesInfo.lineInfo[i].thisColor;
				System.Array.Resize(ref linesInfo.lineInfo[i].lineNumbers, 5);
				linesInfo.lineInfo[i].lineNumbers[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
				linesInfo.lineInfo[i].lineNumbers[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel + 3;
				linesInfo.lineInfo[i].lineNumbers[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel + 6;
				linesInfo.lineInfo[i].lineNumbers[3] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel + 9;
				linesInfo.lineInfo[i].lineNumbers[4] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel + 12;
				if (linesInfo.lineInfo[i].lineBoxPosition.x > 0)
					ReverseLineVisuals(i);
				else LineVisuals(i);
			}
		}
	}
	
	public void GenerateNewLine ()
	{
	}
	
	/// <summary>
	/// The parent LineRenderer runs from the line box to the first point; its first five children
	/// draw point to point, the last one extending 5 units right. Each child takes the material of
	/// the one before it, starting from the parent, so all share the line color; the parent needs
	/// at least five children with LineRenderers.
	/// </summary>
	public void LineVisuals (int ID)
	{
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition(0, linesInfo.lineInfo[ID].lineBoxPosition + new Vector3(0.5f,0,-0.5f));
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[0]]);
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
		Transform location = linesInfo.lineInfo[ID].lineParent.transform;
		for (int i = 0; i < 5; i++)
		{
			Transform edge = linesInfo.lineInfo[ID].lineParent.transform.GetChild(i);
			edge.renderer.material = location.gameObject.renderer.sharedMaterial;
			edge.GetComponent<LineRenderer>().SetPosition(0, linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]);
			edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			if (i < 4)
			{
				edge.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[i + 1]]);
				edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			else
			{
				edge.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[i]] + new Vector3(5f,0,0));
				edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			location = edge;
		}
	}
	
	/// <summary>
	/// Mirror of LineVisuals for boxes on the right: starts at reel 4, walks to reel 0 and extends
	/// 5 units left.
	/// </summary>
	public void ReverseLineVisuals (int ID)
	{
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition(0, linesInfo.lineInfo[ID].lineBoxPosition - new Vector3(0.5f,0,0.5f));
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[4]]);
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);	
		Transform location = linesInfo.lineInfo[ID].lineParent.transform;
		for (int i = 4; i > -1; i--)
		{
			Transform edge = linesInfo.lineInfo[ID].lineParent.transform.GetChild(i);
			edge.renderer.sharedMaterial = location.renderer.sharedMaterial;
			edge.GetComponent<LineRenderer>().SetPosition(0, linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]);
			edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			if (i > 0)
			{
				edge.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[i - 1]]);
				edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			else
			{
				edge.GetComponent<LineRenderer>().SetPosition(1, linePositions[linesInfo.lineInfo[ID].lineNumbers[i]] - new Vector3(5f,0,0));
				edge.GetComponent<LineRenderer>().SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			location = edge;
		}
	}
	
	/// <summary>
	/// Replaces reelInfo with five fresh empty reels parented to this object, each with its own
	/// AudioSource for stop sounds; RemovePreviousReels destroys the old ones beforehand.
	/// </summary>
	public void UpdateAmountOfReels()
	{
		System.Array.Resize(ref reelInfo, 5);
		for (int i = 0; i < 5; i++)
		{
			reelInfo[i] = new ReelInfo();
			reelInfo[i].reel = new GameObject();
			reelInfo[i].reel.name = "Reel " + i;
			reelInfo[i].reel.transform.parent = this.transform;
			reelInfo[i].reel.AddComponent("AudioSource");
			reelInfo[i].reel.GetComponent<AudioSource>().playOnAwake = false;
		}
	}
	
	/// <summary>
	/// Fills each reel with new sprite slots stacked upward from the reel origin, moves the reel so
	/// slots 0 to 2 are in view, and records the stop where the top three slots are in view: with
	/// 20 slots of height h, targetPosition is -18h. After the first build, slots 0 to 2 take the
	/// previous faces in reverse row order, slot 0 getting row 2, so a spin starts on the old
	/// result and scrolls down to the new one. Heights come from slot 0's sprite bounds, so icons
	/// are expected to share one size.
	/// </summary>
	public void UpdateIconsPerReel ()
	{
		for (int i = 0; i < this.reelInfo.Length; i++)
		{
			int diff = (i * iconsPerReelDifference);
			System.Array.Resize(ref reelInfo[i].slotOrder, iconsPerReel + diff);
			for (int j = 0; j < iconsPerReel + diff; j++)
			{
				reelInfo[i].slotOrder[j] = new SlotInfo();
				GameObject new_sprite = new GameObject();
				new_sprite.AddComponent("SpriteRenderer");
				new_sprite.name = "Slot " + j;
				reelInfo[i].slotOrder[j].sprite = new_sprite;
				reelInfo[i].slotOrder[j].sprite.transform.localScale = new Vector3(iconSize, iconSize, 1);
				if (iconInfo.Length > 0) 
				{
					int random;
					float calcFreq;
					float rand;
					// Rejection sampling: a uniformly chosen icon is kept with probability 1 /
					// (frequency + 1), frequency truncated to an integer. Frequency 0 is always
					// kept and 3 only one draw in four, so larger values make an icon rarer.
					do {
							random = Random.Range(0, this.iconInfo.Length);
							calcFreq = (int)iconInfo[random].frequency + 1;
							rand = Random.value;
						} while (1/calcFreq <= rand);
					if (!iconsSet)
						reelInfo[i].slotOrder[j].ID = random;
					if (iconsSet)
					{
						if (j < 3)
						{
							int preSpriteID = 2 - j;
							reelInfo[i].slotOrder[j].ID = prevFaceIcons[i*3+preSpriteID];
						}
						else reelInfo[i].slotOrder[j].ID = random;
						
						
					}
					reelInfo[i].slotOrder[j].sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[reelInfo[i].slotOrder[j].ID].sprite;
					reelInfo[i].slotOrder[j].size = new Vector2(reelInfo[i].slotOrder[j].sprite.GetComponent<SpriteRenderer>().bounds.extents.x * 2, reelInfo[i].slotOrder[j].sprite.GetComponent<SpriteRenderer>().bounds.extents.y * 2);
					// x puts reel 0 at -2.5 widths and reel 4 at 1.5 widths; y stacks slot j at j
					// heights above the reel.
					reelInfo[i].slotOrder[j].sprite.transform.position = new Vector3((i) * reelInfo[i].slotOrder[j].size.x - reelInfo[i].slotOrder[j].size.x * 2.5f, reelInfo[i].reel.transform.position.y + (j) * reelInfo[i].slotOrder[j].size.y, 0);
				}
				new_sprite.transform.parent = reelInfo[i].reel.transform;
			}
			RepositionReel(i, -reelInfo[i].slotOrder[0].size.y);
			reelInfo[i].targetPosition = reelInfo[i].slotOrder[0].size.y * -(iconsPerReel + diff - 2);
		}
		// Lets Update detect a later change to iconsPerReel and rebuild.
		prevIconCount = iconsPerReel;
	}
	
	public void RepositionReel (int ID, float yPos)
	{
		Vector3 newPos = reelInfo[ID].reel.transform.position;
		newPos.y = yPos;
		reelInfo[ID].reel.transform.position = newPos;
	}
	
	public void CreateLine ()
	{
	}
	
	/// <summary>
	/// DestroyImmediate is used so removal also works in the editor under ExecuteInEditMode.
	/// </summary>
	public void RemovePreviousReels ()
	{
		if (reelInfo.Length > 0)
		{
			foreach(ReelInfo reel in reelInfo)
			{
				if (reel.slotOrder.Length > 0)
				{
					for (int i = 0; i < reel.slotOrder.Length; i++)
						DestroyImmediate(reel.slotOrder[i].sprite);
				}
				DestroyImmediate(reel.reel);
			}	
		}
	}
	
	/// <summary>
	/// The bet index goes along to UserData.AddCoins; totalPayout grows even when no UserData
	/// exists.
	/// </summary>
	public void AddCoins (float amount, bool increment)
	{
		
		if (userData)
			userData.AddCoins(amount, increment, (int)currentBet);
		totalPayout+= amount;
	}
	
	public void AddExperience (float amount)
	{
		if (userData)
			userData.AddExperience(amount);
	}
	
	public void OnEnable ()
	{
	}
	
	/// <summary>
	/// Draws the pay table as plain labels, one row per icon with its four multipliers. During a
	/// bonus, each revealed item's valueOpacity eases toward 1 and becomes the alpha of GUI.color.
	/// </summary>
	public void OnGUI ()
	{
		if (showPayTable)
		{
			for (int i = 0; i < iconInfo.Length; i++)
				GUI.Label(new Rect(20, 20 + i * 25, 400, 25), iconInfo[i].Name + ": 2 x" + iconInfo[i].xTwo + ", 3 x" + iconInfo[i].xThree + ", 4 x" + iconInfo[i].xFour + ", 5 x" + iconInfo[i].xFive);
		}
		if (inBonusGame)
		{
			foreach (BonusItemInfo item in bonusInfo.bonusItemInfo)
			{
				if (item.@object)
				{
					BonusObjectValue objVal = item.@object.GetComponent<BonusObjectValue>();
					if (objVal.displayValue)
					{
						item.valueOpacity = Mathf.Lerp(item.valueOpacity, 1, Time.deltaTime);
						
						GUI.color = new Color(1, 1, 1, item.valueOpacity);
					}
				}
			}
		}
	}
}
