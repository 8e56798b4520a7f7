/*
 * Runs a four-category dress-up level. Side buttons pick a category, a bottom strip slides in with
 * four item thumbnails, and tapping an item puts its sprite on the girl if it is unlocked or
 * requests an ad if not. Lock flags live in PlayerPrefs under "GirlLock" plus the zero-based
 * category and the item index; the first run seeds items 0 and 2 of each category as unlocked. num
 * holds the current 1-based category and selecteditem the last tapped item, and UnLockElement
 * reads both. After all four categories have been opened, the next item tap shows Done, which
 * plays the ending and loads LevelComplete.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level1 : MonoBehaviour
{
	public GameObject downtext;

	public AudioClip taskcompletesound;

	public GameObject finalefffect;

	public AudioClip itemsound;

	public AudioClip itemmoved;

	public AudioClip imaginationsound;

	public AudioClip buttonsound;

	public AudioClip selectsound;

	/// <summary>
	/// One flag per category at index category-1, set to 1 once that category is chosen. It needs
	/// at least four entries.
	/// </summary>
	public int[] allclicked;

	public GameObject[] girlobjs;

	public GameObject[] sideobjs;

	public GameObject downstrip;

	public GameObject[] downobjs;

	public Sprite[] powderdown;

	public Sprite[] bagdown;

	public Sprite[] spectsdown;

	public Sprite[] lipstickdown;

	public Sprite[] powderup;

	public Sprite[] bagup;

	public Sprite[] spectsup;

	public Sprite[] lipstickup;

	public GameObject girl;

	public GameObject done;

	public GameObject home;

	public GameObject pause;

	public GameObject pausepage;

	public int num;

	/// <summary>
	/// Home local positions of the thumbnails, filled in Awake. pos[3].x is also the start x for
	/// every thumbnail's slide-in.
	/// </summary>
	public Vector3[] pos;

	public GameObject starttext;

	/// <summary>
	/// Row is the category and column is the item; it mirrors the values seeded on first run.
	/// </summary>
	private int[,] allindex;

	private int selecteditem;

	/// <summary>
	/// Number of distinct categories opened so far, from 0 to 4.
	/// </summary>
	public int dcount;

	/// <summary>
	/// Set in Awake, giving static access to the last Level1 that ran Awake.
	/// </summary>
	public static Level1 instance;

	private void Awake()
	{
		Level1.instance = this;
		this.allindex = new int[4, 4];
		for (int i = 0; i < this.downobjs.Length; i++)
		{
			// pos must be at least as long as downobjs.
			this.pos[i] = this.downobjs[i].transform.localPosition;
		}
		iTween.ScaleFrom(this.girl, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		// Hides every worn-item layer so the girl starts plain; each child needs an Image.
		foreach (Transform child in this.girl.transform)
		{
			child.gameObject.GetComponent<Image>().enabled = false;
		}
		for (int j = 0; j < this.sideobjs.Length; j++)
		{
			this.sideobjs[j].SetActive(false);
		}
		foreach (Transform child in this.downstrip.transform)
		{
			child.gameObject.SetActive(false);
		}
		// Parks the strip at x -50 almost at once, so the first Check sees an x other than 0 and
		// slides it straight in.
		iTween.MoveTo(this.downstrip, iTween.Hash(new object[]
		{
			"x",
			-50,
			"time",
			0.01
		}));
		this.done.gameObject.SetActive(false);
		this.pause.gameObject.SetActive(false);
		this.home.gameObject.SetActive(false);
		this.starttext.SetActive(false);
		this.downtext.SetActive(false);
		// On first run the key is absent, so GetInt returns 0. Setting it to 1 stops this block
		// from running again. Keys are built by string concatenation: for k=2 and l=3 the key is
		// "GirlLock23", stored as 0.
		if (PlayerPrefs.GetInt("ttttt") <= 0)
		{
			PlayerPrefs.SetInt("ttttt", 1);
			for (int k = 0; k < 4; k++)
			{
				for (int l = 0; l < 4; l++)
				{
					if (l == 0 || l == 2)
					{
						this.allindex[k, l] = 1;
						PlayerPrefs.SetInt("GirlLock" + k + l, 1);
					}
					else
					{
						this.allindex[k, l] = 0;
						MonoBehaviour.print("i" + k + "j" + l);
						PlayerPrefs.SetInt("GirlLock" + k + l, 0);
					}
				}
			}
		}
	}

	private IEnumerator Start()
	{
		if (GirlGameConfigs.mee)
		{
			GirlGameConfigs.mee.showRotationAds(1, AdsPageType.ingame, false);
		}
		yield return new WaitForSeconds(1.5f);
		this.downtext.SetActive(true);
		iTween.ScaleFrom(this.downtext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5
		}));
		base.GetComponent<AudioSource>().clip = this.imaginationsound;
		base.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3f);
		this.downtext.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		this.starttext.SetActive(true);
		iTween.ScaleFrom(this.starttext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0
		}));
		base.GetComponent<AudioSource>().clip = this.imaginationsound;
		base.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(3f);
		iTween.ScaleTo(this.starttext, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"time",
			0.5
		}));
		// Buttons are switched on before MoveFrom, so iTween animates them in from x ±20 with
		// starts staggered 0.2 s apart.
		for (int i = 0; i < this.sideobjs.Length; i++)
		{
			this.sideobjs[i].SetActive(true);
		}
		iTween.MoveFrom(this.sideobjs[0], iTween.Hash(new object[]
		{
			"x",
			-20,
			"time",
			0.5f
		}));
		iTween.MoveFrom(this.sideobjs[1], iTween.Hash(new object[]
		{
			"x",
			-20,
			"time",
			0.5f,
			"delay",
			0.2f
		}));
		iTween.MoveFrom(this.sideobjs[2], iTween.Hash(new object[]
		{
			"x",
			20,
			"time",
			0.5f,
			"delay",
			0.4f
		}));
		iTween.MoveFrom(this.sideobjs[3], iTween.Hash(new object[]
		{
			"x",
			20,
			"time",
			0.5f,
			"delay",
			0.6f
		}));
		yield return new WaitForSeconds(0.5f);
		this.pause.gameObject.SetActive(true);
		this.home.gameObject.SetActive(true);
		iTween.MoveFrom(this.pause, iTween.Hash(new object[]
		{
			"y",
			20
		}));
		iTween.MoveFrom(this.home, iTween.Hash(new object[]
		{
			"y",
			20
		}));
		yield break;
	}

	private void Update()
	{
	}

	public void SideObjActions(int category)
	{
		// Marks the category as used before the same-category return, so reselecting still counts;
		// category is 1-based.
		this.allclicked[category - 1] = 1;
		if (this.num == category)
		{
			return;
		}
		this.num = category;
		this.PlayButtonSound();
		// Check and MoveDownStrip run side by side. Check moves the strip, while MoveDownStrip
		// waits 1 s and then refreshes the lock overlays and sprites, so the new thumbnails fill
		// in as the strip arrives.
		base.StartCoroutine("Check");
		this.done.gameObject.SetActive(false);
		this.downstrip.gameObject.SetActive(true);
		base.StartCoroutine("MoveDownStrip");
		// Recounts only when the category changes, because a reselect returns above.
		CheckAllClicked();
	}

	private IEnumerator Check()
	{
		// An x of exactly 0 means the strip is showing. It exits right, its items are hidden, it
		// jumps to x -50 and slides back to 0. Any other x, including the parked -50 or a tween
		// still in progress, just slides it in.
		if (this.downstrip.transform.position.x == 0f)
		{
			iTween.MoveTo(this.downstrip, iTween.Hash(new object[]
			{
				"x",
				20,
				"time",
				0.5f
			}));
			yield return new WaitForSeconds(0.5f);
			foreach (Transform child in this.downstrip.transform)
			{
				child.gameObject.SetActive(false);
			}
			this.downstrip.transform.position = new Vector3(-50f, this.downstrip.transform.position.y, 0f);
			iTween.MoveTo(this.downstrip, iTween.Hash(new object[]
			{
				"x",
				0,
				"time",
				0.5f
			}));
		}
		else
		{
			base.GetComponent<AudioSource>().clip = this.itemmoved;
			base.GetComponent<AudioSource>().Play();
			iTween.MoveTo(this.downstrip, iTween.Hash(new object[]
			{
				"x",
				0
			}));
		}
		yield break;
	}

	private IEnumerator MoveDownStrip()
	{
		yield return new WaitForSeconds(1f);
		CheckLocks();
		// Thumbnails appear one every 0.1 s. Each gets the sprite at its index in the current
		// category's down array and is resized to match, so each down array needs a sprite for
		// every thumbnail.
		for (int i = 0; i < this.downobjs.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			this.downobjs[i].gameObject.SetActive(true);
			if (this.num == 1)
			{
				this.downobjs[i].gameObject.GetComponent<Image>().sprite = this.lipstickdown[i];
				this.downobjs[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.lipstickdown[i].rect.width, this.lipstickdown[i].rect.height);
			}
			if (this.num == 2)
			{
				this.downobjs[i].gameObject.GetComponent<Image>().sprite = this.bagdown[i];
				this.downobjs[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.bagdown[i].rect.width, this.bagdown[i].rect.height);
			}
			if (this.num == 3)
			{
				this.downobjs[i].gameObject.GetComponent<Image>().sprite = this.spectsdown[i];
				this.downobjs[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.spectsdown[i].rect.width, this.spectsdown[i].rect.height);
			}
			if (this.num == 4)
			{
				this.downobjs[i].gameObject.GetComponent<Image>().sprite = this.powderdown[i];
				this.downobjs[i].gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.powderdown[i].rect.width, this.powderdown[i].rect.height);
			}
			// Reset to the home spot before MoveFrom, so each thumbnail slides from pos[3].x to
			// its own spot even if an earlier tween left it elsewhere.
			this.downobjs[i].transform.localPosition = this.pos[i];
			iTween.MoveFrom(this.downobjs[i], iTween.Hash(new object[]
			{
				"x",
				this.pos[3].x,
				"time",
				0.1,
				"islocal",
				true
			}));
		}
		yield break;
	}

	public void GirlMakeupActions(int item)
	{
		this.selecteditem = item;
		MonoBehaviour.print(item);
		if (this.num == 1)
		{
			// Key uses num-1 so category 1 reads "GirlLock0"+item, matching the keys written in
			// Awake and by UnLockElement.
			if (PlayerPrefs.GetInt("GirlLock" + (this.num - 1) + item) == 1)
			{
				this.girlobjs[0].gameObject.GetComponent<Image>().enabled = true;
				this.girlobjs[0].gameObject.GetComponent<Image>().sprite = this.lipstickup[item];
			}
			else
			{
				// A locked item only asks for an ad; selecteditem keeps the chosen item so
				// UnLockElement can unlock it when the ad finishes.
				GirlGameConfigs.mee.ShowAd(string.Empty);
				MonoBehaviour.print("need to show video");
			}
		}
		if (this.num == 2)
		{
			if (PlayerPrefs.GetInt("GirlLock" + (this.num - 1) + item) == 1)
			{
				this.girlobjs[1].gameObject.GetComponent<Image>().enabled = true;
				this.girlobjs[1].gameObject.GetComponent<Image>().sprite = this.bagup[item];
			}
			else
			{
				GirlGameConfigs.mee.ShowAd(string.Empty);
				MonoBehaviour.print("need to show video");
			}
		}
		if (this.num == 3)
		{
			if (PlayerPrefs.GetInt("GirlLock" + (this.num - 1) + item) == 1)
			{
				this.girlobjs[2].gameObject.GetComponent<Image>().enabled = true;
				this.girlobjs[2].gameObject.GetComponent<Image>().sprite = this.spectsup[item];
			}
			else
			{
				GirlGameConfigs.mee.ShowAd(string.Empty);
				MonoBehaviour.print("need to show video");
			}
		}
		if (this.num == 4)
		{
			if (PlayerPrefs.GetInt("GirlLock" + (this.num - 1) + item) == 1)
			{
				this.girlobjs[3].gameObject.GetComponent<Image>().enabled = true;
				this.girlobjs[3].gameObject.GetComponent<Image>().sprite = this.powderup[item];
			}
			else
			{
				GirlGameConfigs.mee.ShowAd(string.Empty);
				MonoBehaviour.print("need to show video");
			}
		}
		// The select sound and the effect play whether the item was unlocked or not.
		this.PlaySelectSound();
		// dcount reaches 4 only after all four categories are opened, so Done appears on the next
		// item tap after that.
		if (this.dcount == 4)
		{
			this.done.gameObject.SetActive(true);
		}
		base.StartCoroutine("EffectOnandOff");
	}

	private IEnumerator EffectOnandOff()
	{
		// Flashes the current category's layer for 0.5 s; num must be 1 to 4, and that girlobjs
		// entry needs a _2dxFX_LightningBolt.
		this.girlobjs[this.num - 1].gameObject.GetComponent<_2dxFX_LightningBolt>().enabled = true;
		// Replaces the select sound just started, because both use the one AudioSource.
		base.GetComponent<AudioSource>().clip = this.itemsound;
		base.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		this.girlobjs[this.num - 1].gameObject.GetComponent<_2dxFX_LightningBolt>().enabled = false;
		yield break;
	}

	public void LevelActions(string name1)
	{
		// The button is read from the EventSystem's current selection, so this works only when
		// called from a UI click.
		GameObject button = EventSystem.current.currentSelectedGameObject;
		iTween.ScaleFrom(button.gameObject, iTween.Hash(new object[]
		{
			"x",
			0.8f,
			"y",
			0.8f,
			"easeType",
			iTween.EaseType.spring
		}));
		if (name1 == "Home")
		{
			this.PlayButtonSound();
			// Invoke delays the scene change by 0.5 s so the bounce and sound can play. The string
			// must match a method name.
			base.Invoke("Home", 0.5f);
		}
		if (name1 == "Pause")
		{
			this.PlayButtonSound();
			base.Invoke("Pause", 0.5f);
		}
		if (name1 == "Done")
		{
			// Slides the side buttons out past x ±20, moves the pause and home buttons up and the
			// strip right, then loads LevelComplete after 3 s.
			this.finalefffect.SetActive(true);
			this.done.SetActive(false);
			this.PlayButtonSound();
			iTween.MoveTo(this.sideobjs[0], iTween.Hash(new object[]
			{
				"x",
				-20,
				"time",
				0.5f
			}));
			iTween.MoveTo(this.sideobjs[1], iTween.Hash(new object[]
			{
				"x",
				-20,
				"time",
				0.5
			}));
			iTween.MoveTo(this.sideobjs[2], iTween.Hash(new object[]
			{
				"x",
				20,
				"time",
				0.5f
			}));
			iTween.MoveTo(this.sideobjs[3], iTween.Hash(new object[]
			{
				"x",
				20,
				"time",
				0.5f
			}));
			iTween.MoveTo(this.pause, iTween.Hash(new object[]
			{
				"y",
				20
			}));
			iTween.MoveTo(this.home, iTween.Hash(new object[]
			{
				"y",
				20
			}));
			iTween.MoveTo(this.downstrip, iTween.Hash(new object[]
			{
				"x",
				20,
				"time",
				0.5f
			}));
			base.GetComponent<AudioSource>().clip = this.taskcompletesound;
			base.GetComponent<AudioSource>().Play();
			base.Invoke("LevelComplete", 3f);
		}
	}

	private void Home()
	{
		SceneManager.LoadScene("Menu");
	}

	public void Pause()
	{
		this.pausepage.SetActive(true);
		this.pausepage.gameObject.GetComponent<PausePage>().ShowPausePage();
	}

	public void LevelComplete()
	{
		SceneManager.LoadScene("LevelComplete");
	}

	public void PlayButtonSound()
	{
		base.GetComponent<AudioSource>().clip = this.buttonsound;
		base.GetComponent<AudioSource>().Play();
	}

	public void PlaySelectSound()
	{
		base.GetComponent<AudioSource>().clip = this.selectsound;
		base.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Child 0 of each thumbnail is its lock overlay, shown unless the stored flag is exactly 1.
	/// This reads num, so call it after num is set.
	/// </summary>
	private void CheckLocks()
	{
		for (int i = 0; i < 4; i++)
		{
			if (PlayerPrefs.GetInt("GirlLock" + (this.num - 1) + i) == 1)
			{
				this.downobjs[i].transform.GetChild(0).transform.gameObject.SetActive(false);
				MonoBehaviour.print("its unlocked");
			}
			else
			{
				this.downobjs[i].transform.GetChild(0).transform.gameObject.SetActive(true);
				MonoBehaviour.print("turn lock button");
			}
		}
	}

	/// <summary>
	/// Example: with num 3 and item 1 this writes "GirlLock21" = 1, then refreshes the overlays. It
	/// does not put the item on the girl.
	/// </summary>
	public void UnLockElement()
	{
		PlayerPrefs.SetInt("GirlLock" + (this.num - 1) + this.selecteditem, 1);
		CheckLocks();
	}

	private void CheckAllClicked()
	{
		// Counts from zero each time, so repeated clicks never push dcount past the number of
		// distinct categories.
		this.dcount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (this.allclicked[i] == 1)
			{
				this.dcount++;
			}
		}
	}
}
