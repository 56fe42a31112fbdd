/*
 * Sizes the UI canvas to a 1080-wide reference, turns numbered button clicks into scene actions,
 * and slides panels and buttons in and out with DOTween anchor tweens. Clicks arrive as integer
 * ids in OnClick, which either calls the SceneController on the "Scene" object or runs local
 * transitions such as SelectGame, StartGame and ReturnToTitle. The mode picked in SelectGame is
 * stored and later passed, with the first-player choice, to SceneController.StartGame, so a mode
 * button has to be pressed before a start button. Public methods such as SetPlayerSign, SetResult,
 * UpdateCounter and ShowUndoButtno update the battle display from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CanvasController : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake from children of "Scene" so UpdateCounter can hide them without searching
	/// again.
	/// </summary>
	private Transform _player1SphereTransform;
	private Transform _player2SphereTransform;

	/// <summary>
	/// Filled by ApplyScreenSize: x is always 1080 and y keeps the screen's aspect ratio;
	/// SetPlayerSign and SetResult use y to place items near the bottom edge.
	/// </summary>
	private Vector2 _resolution = Vector2.zero;
	/// <summary>
	/// 1080 divided by the screen width in pixels.
	/// </summary>
	private float _scale = 1.0f;
	private bool _enableSound = true;
	// ゲームの種類
	private bool _isOnePlayer = true;
	private bool _isPlayer1 = true;
	/// <summary>
	/// Multiplies every tween duration: the 1.0 s moves take 1.5 s and the 0.5 s player-sign move
	/// takes 0.75 s.
	/// </summary>
	private float _animationScale = 1.5f;
	
	void Awake()
	{
		// Runs first so _resolution is set before anything reads it.
		ApplyScreenSize();

		// カウンター用変数セット
		_player1SphereTransform = GameObject.Find ("Scene").transform.Find ("Player1Sphere").gameObject.GetComponent<Transform>();
		_player2SphereTransform = GameObject.Find ("Scene").transform.Find ("Player2Sphere").gameObject.GetComponent<Transform>();

		// 言語を切り替える
		if (Application.systemLanguage == SystemLanguage.Japanese)
			transform.Find ("Screen/TitlePanel/Panel/Text").GetComponent<Text> ().text = "* 天 空 の 立 体 4 目 *";
		else
			transform.Find ("Screen/TitlePanel/Panel/Text").GetComponent<Text> ().text = "Tic-Tac-Toe in the Sky";
	}


	void Update()
	{
	}


	/// <summary>
	/// 解像度を適用
	/// </summary>
	private void ApplyScreenSize()
	{
		var current = Screen.currentResolution;
		// Example: a 720x1280 screen gives scale 1.5 and a resolution of 1080x1920.
		_scale = 1080.0f / Screen.width;

		// 実際に適用された解像度
		_resolution.x = Screen.width * _scale;
		_resolution.y = Screen.height * _scale;

		GetComponent<CanvasScaler>().referenceResolution = _resolution;
		// Makes the canvas update its layout now instead of waiting for the end of the frame.
		Canvas.ForceUpdateCanvases();

		Debug.Log("ApplyScreenSize: (" + Screen.width + "x" + Screen.height + ") -> (" + _resolution.x + "x" + _resolution.y + "), Scale: " + _scale);
	}


	/// <summary>
	/// 縮小で適用された解像度を取得
	/// </summary>
	public Vector2 GetScreenResolution()
	{
		return _resolution;
	}


	/// <summary>
	/// ボタンクリックイベント
	/// </summary>
	public void OnClick(int buttonId)
	{
		Debug.Log("OnClick: " + buttonId);
		// Ids not listed fall to default and do nothing; 10 and 20 both lead to the same
		// ReturnToTitle.
		switch(buttonId)
		{
			case 30://1人で対戦
			{
				SelectGame(true);
				break;
			}
			case 31://2人で対戦
			{
				SelectGame(false);
				break;
			}

			case 0://先手 1P
			{
				StartGame(true);
				break;
			}
			case 1://先手 2P
			{
				StartGame(false);
				break;
			}
			case 2://先手 Random
			{
				// The integer Range returns 0 to 99, so 50 of the 100 values pick player 1, an
				// even chance.
				StartGame(UnityEngine.Random.Range(0, 100) < 50);
				break;
			}

			case 10://タイトルに戻る
			{
				ReturnToTitle();
				break;
			}

			case 20://ホーム画面に戻る
			{
				ReturnToTitle();
				break;
			}

			case 21://音の有効
			{
				// AudioListener.volume is global, so this mutes or restores all game audio, and
				// the button icon is swapped to match.
				if (_enableSound)
				{
					_enableSound = false;
					AudioListener.volume = 0.0f;
					transform.Find("Screen/BattlePanel/SoundButton").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/volume-off");
				}
				else
				{
					_enableSound = true;
					AudioListener.volume = 1.0f;
					transform.Find("Screen/BattlePanel/SoundButton").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/volume-on");
				}
				// Plays after the volume change, so the click sound is heard only when sound is
				// being turned on.
				GameObject.Find("Scene").GetComponent<SceneController>().sePut.Play();
				break;
			}

			case 22://ヒント表示
			{
				GameObject.Find("Scene").GetComponent<SceneController>().ShowHintSphere();
				break;
			}

			case 23://戻る
			{
				ShowUndoButtno(false);
				GameObject.Find("Scene").GetComponent<SceneController>().UndoBattle();
				break;
			}

			case 99:
			{
				// Skyboxに空をロードする
				GameObject.Find("Scene").GetComponent<SceneController>().ChangeSkybox();
				break;
			}

			default:
			{
				break;
			}
		}
	}


	/// <summary>
	/// 先手 / 手番を選択する
	/// </summary>
	private void SelectGame(bool isOnePlayer)
	{
		// The chosen mode's button moves to y 2500 and the other to -500, so both leave their
		// title positions.
		if (isOnePlayer)
		{
			transform.Find("Screen/OnePlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(2500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
			transform.Find("Screen/TwoPlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(-500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		}
		else
		{
			transform.Find("Screen/OnePlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(-500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
			transform.Find("Screen/TwoPlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(2500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		}

		// The three first-player buttons slide to x 0 and the return button rises to y 150;
		// HideAnimationSelectPlayer sends them back.
		transform.Find("Screen/StartButtonPlayer1").gameObject.GetComponent<RectTransform>().DOAnchorPosX(0.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/StartButtonPlayer2").gameObject.GetComponent<RectTransform>().DOAnchorPosX(0.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/StartButtonRandom").gameObject.GetComponent<RectTransform>().DOAnchorPosX(0.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/StartReturnButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(150.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);


		// Kept until StartGame, which hands it to the scene.
		_isOnePlayer = isOnePlayer;


		//SE
		GameObject.Find("Scene").GetComponent<SceneController>().seOK.Play();
	}

	/// <summary>
	/// ゲーム開始
	/// </summary>
	private void StartGame(bool isPlayer1)
	{
		// Set before HideAnimationSelectPlayer, which reads it to pick the side the Random button
		// leaves by.
		_isPlayer1 = isPlayer1;
		GameObject.Find("Scene").GetComponent<SceneController>().StartGame(_isOnePlayer, isPlayer1);
		HideAnimationSelectPlayer();
		ShowCounter(false);
		// With both counts at 0, neither sphere is hidden.
		UpdateCounter (0, 0);
	}


	/// <summary>
	/// タイトルに戻る
	/// </summary>
	private void ReturnToTitle()
	{
		// Moves the result panels and the battle buttons away and brings the title panel and mode
		// buttons back to the positions used at the title.
		GameObject.Find("Scene").GetComponent<SceneController>().ReturnToTitle();
		transform.Find ("Screen/ResultPanel/Player1").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/ResultPanel/Player2").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/ResultPanel/ReturnButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (-2300.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);

		transform.Find("Screen/TitlePanel/Panel").gameObject.GetComponent<RectTransform>().DOAnchorPosY(660.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/OnePlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(463.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/TwoPlayerButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(463.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);

		transform.Find ("Screen/BattlePanel/HomeButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/BattlePanel/SoundButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/BattlePanel/HintButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);

		HideAnimationSelectPlayer ();
		// isFinish true parks the sign at x 2000; isPlayer1 false colours it red.
		SetPlayerSign (false, 0.0f, true);
		ShowCounter (false);
		UpdateCounter (0, 0);
		ShowUndoButtno (false);
	}


	/// <summary>
	/// 先手 / 手番の選択を隠す
	/// </summary>
	private void HideAnimationSelectPlayer()
	{
		transform.Find("Screen/StartButtonPlayer1").gameObject.GetComponent<RectTransform>().DOAnchorPosX(1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find("Screen/StartButtonPlayer2").gameObject.GetComponent<RectTransform>().DOAnchorPosX(-1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);

		// The Random button leaves the same way as the button for the side that was chosen: +1250
		// with player 1, -1250 with player 2.
		if (_isPlayer1)
			transform.Find("Screen/StartButtonRandom").gameObject.GetComponent<RectTransform>().DOAnchorPosX(1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		else
			transform.Find("Screen/StartButtonRandom").gameObject.GetComponent<RectTransform>().DOAnchorPosX(-1250.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);

		transform.Find("Screen/StartReturnButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(-500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
	}

	/// <summary>
	/// カウンター表示
	/// </summary>
	public void ShowCounter(bool isShow)
	{
		isShow = false;
	}


	/// <summary>
	/// UNDOボタン表示
	/// </summary>
	public void ShowUndoButtno(bool isShow)
	{
		transform.Find ("Screen/BattlePanel/UndoButton").gameObject.SetActive (isShow);
	}


	/// <summary>
	/// カウンター更新
	/// </summary>
	public void UpdateCounter(int player1Counter, int player2Counter)
	{
		// Only a count of 32 or more does anything, and it deactivates that player's sphere;
		// nothing here turns a hidden sphere back on.
		if (player1Counter < 32)
		{
		}
		else
		{
			_player1SphereTransform.gameObject.SetActive (false);
		}

		if (player2Counter < 32)
		{
		}
		else
		{
			_player2SphereTransform.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// プレイヤー状態を更新
	/// </summary>
	public void SetPlayerSign(bool isPlayer1, float delay, bool isFinish)
	{
		GameObject playerSign = transform.Find ("Screen/PlayerSign").gameObject;
		// Stops any running tween on the sign without completing it, so an earlier move does not
		// fight the new one.
		playerSign.GetComponent<RectTransform>().DOKill(false);

		if (!isFinish)
		{
			// The sign is placed to one side (x 1200 for player 1, -1200 for player 2) at y
			// -(height - 100) / 2, for example -910 when the height is 1920, and slides to x 0
			// after the given delay.
			playerSign.GetComponent<RectTransform>().DOAnchorPosX(0.0f, 0.5f * _animationScale).SetEase(Ease.OutExpo).SetDelay(delay);
			playerSign.GetComponent<RectTransform>().anchoredPosition = new Vector2(isPlayer1 ? 1200.0f : -1200.0f, -(_resolution.y - 100.0f) / 2.0f);
		}
		else
		{
			// x 2000 takes it off to the right with no tween.
			playerSign.GetComponent<RectTransform>().anchoredPosition = new Vector2(2000.0f, -(_resolution.y - 100.0f) / 2.0f);
		}
		// Blue marks player 1 and red marks player 2, in both branches.
		playerSign.GetComponent<Image>().color = isPlayer1 ? Color.blue : Color.red;
	}


	/// <summary>
	/// 結果入力
	/// </summary>
	public void SetResult(int Result)
	{
		// 1 drops the Player1 panel to y -200 and -1 the Player2 panel; any other value, such as
		// 0, shows neither panel but still shows the return button.
		if (Result == 1)
		{
			transform.Find ("Screen/ResultPanel/Player1").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (-200.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		}
		else if (Result == -1)
		{
			transform.Find ("Screen/ResultPanel/Player2").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (-200.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		}
		// y is -(height - 250), for example -1670 when the height is 1920.
		transform.Find ("Screen/ResultPanel/ReturnButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (-(_resolution.y - 250.0f), 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/BattlePanel/HomeButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/BattlePanel/SoundButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		transform.Find ("Screen/BattlePanel/HintButton").gameObject.GetComponent<RectTransform> ().DOAnchorPosY (1500.0f, 1.0f * _animationScale).SetEase(Ease.OutExpo);
		// The battle buttons slide up to y 1500 and undo is hidden, so only the return button
		// stays usable after a result.
		ShowUndoButtno (false);
	}
}
