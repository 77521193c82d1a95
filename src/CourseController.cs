/*
 * Runs a golf round of up to 18 holes as a state machine over CourseState: main menu, hole
 * selection, aiming, a rolling ball, out of bounds, in the goal, and a background pause. UI
 * buttons, the goal trigger, app pause and Update all change state through SetCourseState. For
 * each new state it switches panels, ad banners and the ball's physics, and only then stores the
 * state. BallAttachmentController.Instance owns the ball and camera rig; this controller places
 * the ball, fires it with an oscillating power value, and watches its speed to decide when a shot
 * has ended. Per-hole bests and the tutorial and first-run flags are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CourseController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so GoalController and other scripts can reach the controller; a second instance
	/// would overwrite it.
	/// </summary>
	public static CourseController Instance;

	public static string m_URLToOpen;

	/// <summary>
	/// When non-null, it is copied into the ad slot of the current state. Depending on the state,
	/// square and non-square textures are treated differently, and some cases request a banner
	/// instead.
	/// </summary>
	public static Texture2D m_adTexture;

	public UITexture mainMenuAd;

	public UITexture levelSelectAd;

	public UITexture gameAd;

	public UITexture pauseAd;

	public Texture2D defaultAd;

	/// <summary>
	/// Indexed by _HoleIndex; the selection and advancing code assume indices 0 to 17.
	/// </summary>
	public HoleController[] _Holes;

	/// <summary>
	/// Zero-based. Labels show it plus one, and the best-score PlayerPrefs key is "Hole" followed
	/// by this zero-based value.
	/// </summary>
	private int _HoleIndex;

	public LayerMask _GroundLayerMask;

	/// <summary>
	/// Position the next shot starts from. The value (-999, -999, -999) written by SetHole tells
	/// WaitingToHit to leave the ball where SetHole put it.
	/// </summary>
	public Vector3 _LastPosition;

	public Transform _Center;

	public Transform _SelectionRing;

	private Camera _CenterCamera;

	private TweenRotation _TweenRotation;

	public bool _ShouldUpdate;

	public bool _ShowingTutorial;

	public string _CourseID;

	public float _IdleTimer;

	public float _PowerValue;

	public float _DownTimer;

	private CourseState _CourseState;

	private bool _IsPlacingBall;

	private bool _IsOutOfBounds;

	private bool _IsInGoal;

	private bool _IsCourseOver;

	private bool _IsOutOfBoundsCoroutine;

	public GameObject _GamePowerPanel;

	public GameObject _GameDirectionPanel;

	public GameObject _GamePanel;

	public GameObject _MenuPanel;

	public GameObject _LeftArrowButton;

	public GameObject _RightArrowButton;

	public GameObject _SelectionPanel;

	public GameObject _MainPanel;

	public GameObject gameAdvert;

	public GameObject _pause;

	public UILabel _InfoLabel;

	public UILabel _PowerLabel;

	public UILabel _HitBallLabel;

	public UILabel _HitsLabel;

	public UILabel _HoleLabel;

	private Quaternion _OriginalOrientation;

	private int _Direction;

	private int _PowerDirection;

	private int _Score;

	public GameObject _Arrow;

	public AudioClip[] _AudioClips;

	public float _AudioStartDelay = 5f;

	private float _AudioTimer;

	public GameObject _TutorialObject0;

	public GameObject _TutorialObject1;

	public GameObject _TutorialObject2;

	public UISlider _PowerBar;

	/// <summary>
	/// Power units per second. Its sign flips at 1 and at 100, so the power value sweeps back and
	/// forth.
	/// </summary>
	private float _PowerModifier = 30f;

	/// <summary>
	/// SetHole sets it to 1; LevelSelection counts it down to drive a zoom out and then back in.
	/// </summary>
	private float _ZoomTimer;

	/// <summary>
	/// Restores normal time before loading scene 0, because the pause menu sets timeScale to 0 and
	/// that setting outlives the scene change.
	/// </summary>
	public void QuitButton()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Toggles the pause menu and is ignored while the tutorial runs. Opening the menu freezes game
	/// time and, if a different ad texture is waiting, either fills the pause slot or requests a
	/// banner.
	/// </summary>
	public void MenuButton()
	{
		if (_ShowingTutorial)
		{
			return;
		}
		if (_MenuPanel.activeSelf)
		{
			_GamePanel.SetActive(true);
			_MenuPanel.SetActive(false);
			Analytics.changeScreen("unpause");
			Time.timeScale = 1f;
			// The background pause is entered only from a rolling ball, so the roll goes on.
			if (_CourseState == CourseState.Pause)
			{
				_CourseState = CourseState.Moving;
			}
			return;
		}
		_GamePanel.SetActive(false);
		_MenuPanel.SetActive(true);
		Time.timeScale = 0f;
		Analytics.changeScreen("pause");
		// Outside level selection, only a square texture is copied and a non-square one triggers a
		// standard banner. In level selection it is reversed, and a square texture gets a large
		// banner.
		if (m_adTexture != null && m_adTexture != pauseAd.mainTexture)
		{
			if (_CourseState != CourseState.LevelSelection)
			{
				if (m_adTexture.width != m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
					return;
				}
			}
			else if (m_adTexture.width == m_adTexture.height)
			{
				MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
				return;
			}
			pauseAd.mainTexture = m_adTexture;
		}
	}

	public void gotoMainMenu()
	{
		SetCourseState(CourseState.Main);
	}

	/// <summary>
	/// The agent events are static, so OnDestroy removes every handler added here; otherwise a
	/// destroyed controller would keep receiving ad callbacks.
	/// </summary>
	private void addEvents()
	{
		AdmobAdAgent.OnAdShown += adShown;
		AdmobAdAgent.OnPresentScreenInterstitial += adShown;
		AdmobAdAgent.OnDismissScreenInterstitial += dismissAd;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += adFailed;
		AdmobAdAgent.OnReceiveAdInterstitial += adLoaded;
	}

	private void OnDestroy()
	{
		AdmobAdAgent.OnAdShown -= adShown;
		AdmobAdAgent.OnPresentScreenInterstitial -= adShown;
		AdmobAdAgent.OnDismissScreenInterstitial -= dismissAd;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= adFailed;
		AdmobAdAgent.OnReceiveAdInterstitial -= adLoaded;
	}

	private void adLoaded()
	{
		Debug.Log("Ad loaded");
	}

	private void adFailed(string err)
	{
		// Requests another interstitial right away so one can be ready when InGoal shows it.
		AdmobAd.Instance().LoadInterstitialAd(true);
		Debug.Log("Failed to load Ad");
	}

	private void adShown()
	{
		Debug.Log("Ad shown on screen");
	}

	private void dismissAd()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
		Debug.Log("Ad dismissed");
	}

	/// <summary>
	/// Passing through LevelSelection first makes the WaitingToHit setup run even if the state
	/// already is WaitingToHit, which SetCourseState would otherwise skip.
	/// </summary>
	public void RestartButton()
	{
		SetHole();
		SetCourseState(CourseState.LevelSelection);
		BallAttachmentController.Instance.InitCamera();
		SetCourseState(CourseState.WaitingToHit);
	}

	/// <summary>
	/// The first press leaves hole selection for aiming, and the next press fires the ball with the
	/// current power. Presses in any other state do nothing.
	/// </summary>
	public void HitBallButton()
	{
		if (_ShowingTutorial)
		{
			return;
		}
		switch (_CourseState)
		{
		case CourseState.LevelSelection:
			BallAttachmentController.Instance.InitCamera();
			SetCourseState(CourseState.WaitingToHit);
			break;
		case CourseState.WaitingToHit:
			SetCourseState(CourseState.Moving);
			break;
		}
	}

	/// <summary>
	/// Shows three tutorial panels for three seconds each, blocking menu and hit presses for those
	/// nine seconds. It then stores the Tutorial flag, so WaitingToHit does not start the tutorial
	/// again while the flag is 1.
	/// </summary>
	private IEnumerator ShowTutorialCoroutine()
	{
		_GamePowerPanel.SetActive(true);
		_GameDirectionPanel.SetActive(true);
		_Arrow.SetActive(false);
		_ShowingTutorial = true;
		_TutorialObject0.SetActive(true);
		_TutorialObject1.SetActive(false);
		yield return new WaitForSeconds(3f);
		_TutorialObject0.SetActive(false);
		_TutorialObject1.SetActive(true);
		yield return new WaitForSeconds(3f);
		_TutorialObject1.SetActive(false);
		_TutorialObject2.SetActive(true);
		yield return new WaitForSeconds(3f);
		_TutorialObject2.SetActive(false);
		_ShowingTutorial = false;
		_Arrow.SetActive(true);
		_ShouldUpdate = true;
		PlayerPrefs.SetInt("Tutorial", 1);

		yield return null;
	}

	/// <summary>
	/// On the selection screen, steps to the previous hole, wrapping from 0 to 17. Otherwise it
	/// records a left turn input and restarts the hold timer.
	/// </summary>
	public void LeftButton()
	{
		if (_SelectionPanel.activeSelf)
		{
			_HoleIndex--;
			if (_HoleIndex < 0)
			{
				_HoleIndex = 17;
			}
			SetHole();
		}
		else
		{
			_Direction = -1;
			_DownTimer = 0f;
		}
	}

	/// <summary>
	/// Mirror of LeftButton: 17 wraps to 0, and outside selection it records a right turn.
	/// </summary>
	public void RightButton()
	{
		if (_SelectionPanel.activeSelf)
		{
			_HoleIndex++;
			if (_HoleIndex > 17)
			{
				_HoleIndex = 0;
			}
			SetHole();
		}
		else
		{
			_Direction = 1;
			_DownTimer = 0f;
		}
	}

	public void DirectionButtonRelease()
	{
		_Direction = 0;
	}

	public void PlusButton()
	{
		_PowerDirection = 1;
		_DownTimer = 0f;
	}

	public void MinusButton()
	{
		_PowerDirection = -1;
		_DownTimer = 0f;
	}

	public void PowerButtonRelease()
	{
		_PowerDirection = 0;
	}

	/// <summary>
	/// Going to the background while the ball rolls records Pause and opens the menu with time
	/// frozen. Other states and the resume call are ignored.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (_CourseState != CourseState.Moving)
		{
			return;
		}
		if (pauseStatus)
		{
			SetCourseState(CourseState.Pause);
			MenuButton();
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Caches the center camera and rotation tween used by SetHole and the state handlers; both
	/// stay null until Start has run.
	/// </summary>
	private void Start()
	{
		MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
		addEvents();
		_CenterCamera = _Center.GetComponentInChildren<Camera>();
		_TweenRotation = _Center.GetComponent<TweenRotation>();
	}

	/// <summary>
	/// Runs the entry work for newState and only then stores it, so inside the switch _CourseState
	/// still holds the previous state. A request for the current state returns at once and redoes
	/// no setup.
	/// </summary>
	private void SetCourseState(CourseState newState)
	{
		if (_CourseState == newState)
		{
			return;
		}
		switch (newState)
		{
		case CourseState.Pause:
			MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
			// The LevelSelection test here refers to the state being left, since _CourseState has
			// not been updated yet.
			if (m_adTexture != null && m_adTexture != pauseAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
					}
					else
					{
						pauseAd.mainTexture = m_adTexture;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
				}
				else
				{
					pauseAd.mainTexture = m_adTexture;
				}
			}
			gameAdvert.SetActive(false);
			break;
		case CourseState.Main:
			AdmobAd.Instance().LoadInterstitialAd(true);
			_GamePanel.SetActive(false);
			_MenuPanel.SetActive(false);
			_SelectionPanel.SetActive(false);
			_MainPanel.SetActive(true);
			Analytics.changeScreen("MainMenu");
			_CenterCamera.orthographicSize = 1000f;
			MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
			gameAdvert.SetActive(false);
			break;
		case CourseState.LevelSelection:
			_pause.SetActive(true);
			AdmobAd.Instance().LoadInterstitialAd(true);
			_GamePanel.SetActive(false);
			_MenuPanel.SetActive(false);
			_SelectionPanel.SetActive(true);
			Analytics.changeScreen("LevelSelect");
			BallAttachmentController.Instance.gameObject.SetActive(false);
			_Center.gameObject.SetActive(true);
			BallAttachmentController.Instance._IsOverView = true;
			MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
			gameAdvert.SetActive(false);
			break;
		case CourseState.WaitingToHit:
			// The tutorial starts only when the first tutorial object is assigned and the Tutorial
			// flag is 0 or missing.
			if (_TutorialObject0 != null && PlayerPrefs.GetInt("Tutorial") == 0)
			{
				StartCoroutine(ShowTutorialCoroutine());
			}
			_SelectionRing.gameObject.SetActive(false);
			MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
			Time.timeScale = 1f;
			_Arrow.SetActive(true);
			_GamePowerPanel.SetActive(true);
			_GameDirectionPanel.SetActive(true);
			_GamePanel.SetActive(true);
			_MenuPanel.SetActive(false);
			_SelectionPanel.SetActive(false);
			_InfoLabel.gameObject.SetActive(false);
			BallAttachmentController.Instance.gameObject.SetActive(true);
			_Center.gameObject.SetActive(false);
			BallAttachmentController.Instance._IsOverView = false;
			BallAttachmentController.Instance._BallRigidBody.isKinematic = true;
			// Holds the ball on the tee SetHole placed it on, unless a shot has already set a
			// start position.
			if (_LastPosition != new Vector3(-999f, -999f, -999f))
			{
				BallAttachmentController.Instance._BallTransform.position = _LastPosition;
			}
			// Makes the sweep rise from 1 again, whatever direction it had when the last shot was
			// taken.
			_PowerModifier = Mathf.Abs(_PowerModifier);
			_PowerValue = 1f;
			gameAdvert.SetActive(false);
			break;
		case CourseState.OOB:
			_ShouldUpdate = false;
			// Stops the idle check and freezes the ball. The next tap goes through outOfBounds
			// back to WaitingToHit.
			_IsOutOfBounds = true;
			BallAttachmentController.Instance._BallRigidBody.isKinematic = true;
			_GamePowerPanel.SetActive(false);
			_GameDirectionPanel.SetActive(false);
			_InfoLabel.gameObject.SetActive(true);
			gameAdvert.SetActive(true);
			_InfoLabel.text = "Out\nOf\nBounds\n\nTap To\nContinue";
			MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
			BallAttachmentController.Instance.OutOfBounds();
			_pause.SetActive(false);
			Analytics.changeScreen("OutOfBounds");
			break;
		case CourseState.InGoal:
			AdmobAd.Instance().ShowInterstitialAd();
			_Arrow.SetActive(false);
			BallAttachmentController.Instance._BallRigidBody.isKinematic = true;
			Analytics.changeScreen("InGoal");
			_GamePowerPanel.SetActive(false);
			_GameDirectionPanel.SetActive(false);
			_InfoLabel.gameObject.SetActive(true);
			if (_Score == 1)
			{
				_InfoLabel.text = "Hole In One!\n\nTap To\nContinue";
			}
			else
			{
				_InfoLabel.text = "Hole In\n" + _Score + " Hits\n\nTap To\nContinue";
			}
			if (m_adTexture != null && m_adTexture != gameAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
					}
					else
					{
						gameAd.mainTexture = m_adTexture;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
				}
				else
				{
					gameAd.mainTexture = m_adTexture;
				}
			}
			_ShouldUpdate = false;
			BallAttachmentController.Instance.InGoal(_Score == 1);
			_IsInGoal = true;
			// Without a stored best, 99 is used. Example: with a stored 4, a score of 3 is saved
			// and a score of 4 leaves the best unchanged.
			int best = 99;
			if (PlayerPrefs.HasKey("Hole" + _HoleIndex))
			{
				best = PlayerPrefs.GetInt("Hole" + _HoleIndex);
			}
			if (_Score < best)
			{
				PlayerPrefs.SetInt("Hole" + _HoleIndex, _Score);
				PlayerPrefs.Save();
			}
			gameAdvert.SetActive(true);
			_pause.SetActive(false);
			break;
		case CourseState.Moving:
			// Records where the shot starts so out of bounds can return there. It then counts the
			// stroke before HitBall uses the current power, which is between 1 and 100.
			_LastPosition = BallAttachmentController.Instance._Transform.position;
			BallAttachmentController.Instance._BallRigidBody.isKinematic = false;
			_ShouldUpdate = true;
			AddPutt();
			BallAttachmentController.Instance.HitBall(_PowerValue);
			_GamePowerPanel.SetActive(false);
			_GameDirectionPanel.SetActive(false);
			_IdleTimer = 0f;
			_Arrow.SetActive(false);
			gameAdvert.SetActive(false);
			break;
		}
		_CourseState = newState;
	}

	/// <summary>
	/// Starts the round at hole 1 from the main menu, with the camera snapped in to 150 and
	/// _AudioTimer reset to _AudioStartDelay.
	/// </summary>
	public void pressStart()
	{
		_MainPanel.SetActive(false);
		_HoleIndex = 0;
		_AudioTimer = _AudioStartDelay;
		_CenterCamera.orthographicSize = 150f;
		SetHole();
		SetCourseState(CourseState.LevelSelection);
		// On the first run ever, the hit press skips hole selection and goes straight to aiming,
		// where the tutorial can start.
		if (PlayerPrefs.GetInt("firstTime") == 0)
		{
			HitBallButton();
			PlayerPrefs.SetInt("firstTime", 1);
		}
	}

	public void moreGames()
	{
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("MoreGamesButton");
		Analytics.gua.addScreenName("Clicked");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();

		// URL of the games web site
		string url = "http://m.studio.example";

		// Open our web site in a web browser
		Application.OpenURL(url);

	}

	public void moreAps()
	{
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("MoreGamesButton");
		Analytics.gua.addScreenName("Clicked");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();

		// URL of our apps in the store
		string url = "amzn://apps/android?s=studiosample";

		// Open in a web browser
		Application.OpenURL(url);
	}

	public void gotoMoreGamers()
	{
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("MoreGamers");
		Analytics.gua.addScreenName("Clicked");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();
		if (m_adTexture != null)
		{
			Application.OpenURL(m_URLToOpen);
		}
		else
		{
			moreGames();
		}
	}

	private void Update()
	{
		switch (_CourseState)
		{
		case CourseState.Main:
			// The 1000 set on entering Main shrinks by 200 per second until it is no longer above
			// 300, which takes about 3.5 seconds.
			if (_CenterCamera.orthographicSize > 300f)
			{
				_CenterCamera.orthographicSize -= Time.deltaTime * 200f;
			}
			// _CourseState is Main here, so only a square ad texture reaches the main menu slot. A
			// non-square one requests a standard banner and leaves Update, and this repeats every
			// frame while the slot still differs.
			if (m_adTexture != null && m_adTexture != mainMenuAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
						return;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
					return;
				}
				mainMenuAd.mainTexture = m_adTexture;
			}
			break;
		case CourseState.Pause:
			if (m_adTexture != null && m_adTexture != pauseAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
						return;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
					return;
				}
				pauseAd.mainTexture = m_adTexture;
			}
			break;
		case CourseState.LevelSelection:
			// _ZoomTimer starts at 1. For the first half second the view widens at 200 per second
			// (about 150 to 250), then narrows for half a second, then snaps to 150.
			if (_ZoomTimer > 0.5f)
			{
				_CenterCamera.orthographicSize += Time.deltaTime * 200f;
			}
			else if (_ZoomTimer > 0f)
			{
				_CenterCamera.orthographicSize -= Time.deltaTime * 200f;
			}
			else
			{
				_CenterCamera.orthographicSize = 150f;
			}
			_ZoomTimer -= Time.deltaTime;
			// The LevelSelection test holds here, so non-square textures go into the slot and
			// square ones request a large banner.
			if (m_adTexture != null && m_adTexture != levelSelectAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
						return;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
					return;
				}
				levelSelectAd.mainTexture = m_adTexture;
			}
			break;
		case CourseState.WaitingToHit:
			_CenterCamera.orthographicSize = 150f;
			// Example: at 99 with a 0.05 s frame, 99 + 30 × 0.05 = 100.5, so the value clamps to
			// 100 and the step becomes -30; on the way down it turns again at 1. The bar shows the
			// value divided by 100, from 0.01 to 1.
			_PowerValue += _PowerModifier * Time.deltaTime;
			if (_PowerValue > 100f)
			{
				_PowerModifier *= -1f;
				_PowerValue = 100f;
			}
			else if (_PowerValue < 1f)
			{
				_PowerModifier *= -1f;
				_PowerValue = 1f;
			}
			_PowerBar.value = _PowerValue / 100f;
			break;
		case CourseState.OOB:
			if (m_adTexture != null && m_adTexture != gameAd.mainTexture)
			{
				if (_CourseState != CourseState.LevelSelection)
				{
					if (m_adTexture.width != m_adTexture.height)
					{
						MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Standard);
						return;
					}
				}
				else if (m_adTexture.width == m_adTexture.height)
				{
					MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Large);
					return;
				}
				gameAd.mainTexture = m_adTexture;
			}
			break;
		case CourseState.InGoal:
			break;
		case CourseState.Moving:
			// A squared speed of 5 or less counts as at rest; any faster frame resets the timer.
			if (BallAttachmentController.Instance._BallRigidBody.velocity.sqrMagnitude <= 5f)
			{
				_IdleTimer += Time.deltaTime;
			}
			else
			{
				_IdleTimer = 0f;
			}
			// After more than 1.5 seconds at rest the shot ends. If 9 or more hits have been
			// taken, the ball is moved into the current goal and the hole is scored; otherwise
			// aiming resumes from where it stopped.
			if (_IdleTimer > 1.5f)
			{
				if (_Score >= 9)
				{
					BallAttachmentController.Instance._BallTransform.position = _Holes[_HoleIndex]._End.position;
					IsInGoal(_Holes[_HoleIndex]._End);
				}
				else
				{
					_LastPosition = BallAttachmentController.Instance._BallTransform.position;
					SetCourseState(CourseState.WaitingToHit);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Tap-to-continue handler for the two message screens. Out of bounds returns to aiming, and a
	/// holed ball advances to selection of the next hole. After hole index 17, LevelSelection setup
	/// runs before Main, and _HoleIndex stays at 18 until pressStart resets it.
	/// </summary>
	public void outOfBounds()
	{
		if (_CourseState == CourseState.OOB)
		{
			_pause.SetActive(true);
			SetCourseState(CourseState.WaitingToHit);
			return;
		}
		if (_CourseState == CourseState.InGoal)
		{
			_HoleIndex++;
			if (_HoleIndex < 18)
			{
				SetHole();
				SetCourseState(CourseState.LevelSelection);
			}
			else
			{
				SetCourseState(CourseState.LevelSelection);
				SetCourseState(CourseState.Main);
			}
		}
	}

	/// <summary>
	/// Resets score and idle time for _HoleIndex and shows par and the stored best. It then drops
	/// the ball onto the tee and turns the overview toward the hole's goal.
	/// </summary>
	private void SetHole()
	{
		_Score = 0;
		_IdleTimer = 0f;
		_HitsLabel.text = "Hits: 0";
		_HoleLabel.text = "Hole " + (_HoleIndex + 1) + " - " + _Holes[_HoleIndex]._Par;
		if (PlayerPrefs.HasKey("Hole" + _HoleIndex))
		{
			_HoleLabel.text += "\nBest - " + PlayerPrefs.GetInt("Hole" + _HoleIndex) + " Hits";
		}
		else
		{
			_HoleLabel.text += "\nBest - N/A";
		}
		BallAttachmentController.Instance._BallRigidBody.isKinematic = true;
		RaycastHit hitInfo;
		// Finds the tee by casting from _Start toward the world origin, up to 1000 units, on the
		// ground layers. The ball sits 0.5 units back out along that line; if nothing is hit, the
		// ball keeps its position.
		if (Physics.Raycast(_Holes[_HoleIndex]._Start.position, -_Holes[_HoleIndex]._Start.position.normalized, out hitInfo, 1000f, _GroundLayerMask))
		{
			BallAttachmentController.Instance._BallTransform.position = hitInfo.point + _Holes[_HoleIndex]._Start.position.normalized * 0.5f;
		}
		BallAttachmentController.Instance._Transform.rotation = _Holes[_HoleIndex]._Start.rotation;
		_InfoLabel.gameObject.SetActive(false);
		_Arrow.SetActive(true);
		_PowerBar.value = _PowerValue / 100f;
		_LastPosition = new Vector3(-999f, -999f, -999f);
		_SelectionRing.gameObject.SetActive(true);
		_SelectionRing.position = _Holes[_HoleIndex]._End.position;
		_SelectionRing.rotation = _Holes[_HoleIndex]._End.rotation;
		// Rotates the overview pivot from its current angle to the goal's local angle.
		_TweenRotation.enabled = true;
		_TweenRotation.from = _Center.localRotation.eulerAngles;
		_TweenRotation.to = _Holes[_HoleIndex]._End.localRotation.eulerAngles;
		_TweenRotation.ResetToBeginning();
		_TweenRotation.PlayForward();
		_ZoomTimer = 1f;
		Analytics.changeScreen("Level" + _HoleIndex);
	}

	/// <summary>
	/// Moves the rig 50 units outward from the tee, away from the origin, and aims it at the goal.
	/// </summary>
	private IEnumerator HoleOverview()
	{
		Vector3 pos = _Holes[_HoleIndex]._Start.position;
		pos += _Holes[_HoleIndex]._Start.position.normalized * 50f;
		BallAttachmentController.Instance._Transform.position = pos;
		BallAttachmentController.Instance.AlignToHole(_Holes[_HoleIndex]._End, BallAttachmentController.Instance._Transform.up);
		yield return null;
	}

	public void CourseOver()
	{
		Debug.Log("CourseOver");
		_IsCourseOver = true;
		_InfoLabel.text = "Game Over";
		MenuButton();
	}

	/// <summary>
	/// Gives the ball physics again and puts it 2 units outward from _LastPosition, away from the
	/// origin. After the frame ends it aims at the goal, and one second later it freezes the ball
	/// and restores the aiming panels.
	/// </summary>
	private IEnumerator OutOfBounds()
	{
		_IsOutOfBoundsCoroutine = true;
		BallAttachmentController.Instance._BallRigidBody.isKinematic = false;
		BallAttachmentController.Instance._BallTransform.position = _LastPosition + _LastPosition.normalized * 2f;
		_InfoLabel.gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		BallAttachmentController.Instance.AlignToHole(_Holes[_HoleIndex]._End, BallAttachmentController.Instance._Transform.up);
		yield return new WaitForSeconds(1f);
		BallAttachmentController.Instance._BallRigidBody.isKinematic = true;
		_IsOutOfBounds = false;
		_GamePowerPanel.SetActive(true);
		_GameDirectionPanel.SetActive(true);
		_IsOutOfBoundsCoroutine = false;
		_Arrow.SetActive(true);
		yield return null;
	}

	public void IsOutOfBounds(GameObject g)
	{
		SetCourseState(CourseState.OOB);
	}

	/// <summary>
	/// Any goal other than the current hole's goal counts as out of bounds.
	/// </summary>
	public void IsInGoal(Transform goal)
	{
		if (goal == _Holes[_HoleIndex]._End)
		{
			SetCourseState(CourseState.InGoal);
		}
		else
		{
			SetCourseState(CourseState.OOB);
		}
	}

	/// <summary>
	/// Counts a stroke and updates the hits label; every entry to Moving calls it.
	/// </summary>
	private void AddPutt()
	{
		_Score++;
		_HitsLabel.text = "Hits: " + _Score;
	}

	/// <summary>
	/// Horizontal drag turns the rig about its local Y axis by 10 degrees per unit of drag per
	/// second, both while aiming and while the ball rolls.
	/// </summary>
	private void OnDrag(DragGesture gesture)
	{
		if (_CourseState == CourseState.Moving || _CourseState == CourseState.WaitingToHit)
		{
			if (gesture.DeltaMove.x < 0f)
			{
				BallAttachmentController.Instance._Transform.Rotate(0f, gesture.DeltaMove.x * 10f * Time.deltaTime, 0f);
			}
			else if (gesture.DeltaMove.x > 0f)
			{
				BallAttachmentController.Instance._Transform.Rotate(0f, gesture.DeltaMove.x * 10f * Time.deltaTime, 0f);
			}
		}
	}

	private void OnGUI()
	{
	}
}
