/*
 * Runs a 4×4×4 stacking game in a Unity scene. Pieces are dragged onto one of 16 poles and drop to
 * the lowest free height, and four in a line along an axis, a plane diagonal or a space diagonal
 * wins. Update dispatches on a GameState that StartGame sets to DETECTION; the first DETECTION
 * frame moves it to START, where ResetScene plays its drop-in tweens; the last of those sets
 * BATTLE; JudgeScene sets RESULT; and ReturnToTitle goes back to TITLE. The board lives in
 * _objectTypes, which LocateObject writes and ResetScene, ReturnToTitle and UndoBattle clear. The
 * CheckMinMax search behind ThinkAI and ShowHintSphere also writes cells there but restores each
 * one it tries. The win checks leave the matched cells in the _checkIndices arrays, which
 * SetupResultScene reads to place highlight spheres.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SceneController : MonoBehaviour {

	/// <summary>
	/// Update uses these states in the order TITLE, DETECTION, START, BATTLE, RESULT, and
	/// ReturnToTitle sets TITLE again from any of them.
	/// </summary>
	private enum GameState {
		TITLE
		, DETECTION
		, START
		, BATTLE
		, RESULT
	}

	/// <summary>
	/// Divided by 4 this gives the 5-unit spacing between pole centres that ResetScene and
	/// SetupResultScene both use.
	/// </summary>
	private const float FIELD_SIZE = 20.0f;	// セットの盤面である20m四方
	/// <summary>
	/// Also the vertical step between stacked pieces: slot y sits at 1.4 + y × 2.8, so the slots
	/// are at 1.4, 4.2, 7.0 and 9.8.
	/// </summary>
	private const float OBJECT_SIZE = 2.8f;	// オブジェクト(球)のサイズ: 絶対値ではなく見た目での主観

	/// <summary>
	/// No initializer sets this, so it starts at TITLE, the enum's first value.
	/// </summary>
	private GameState _gameState;

	private GameObject _canvas;

	/// <summary>
	/// Board cells indexed [x, height, z]: 0 is empty, 1 a player-1 piece, 2 a player-2 piece. Each
	/// x,z column fills from height 0 upward, so its occupied count is also its next free height.
	/// </summary>
	private int[,,] _objectTypes = new int[4,4,4];
	/// <summary>
	/// Static leaf scores for CheckMinMax, filled in Start: bottom corners 100, bottom edges 95,
	/// bottom centre 90, and each level up 10 less, so [0,3,0] scores 70.
	/// </summary>
	private int[,,] _evaluations = new int[4,4,4];	// 各穴ごとの評価を格納

	private bool _isOnePlayer = true;	// 1人プレイか2人プレイか
	private bool _isPlayer1 = true;		// プレイヤー1か2か
	/// <summary>
	/// In one-player mode this is the human's side; the AI moves whenever _isPlayer1 differs from
	/// it.
	/// </summary>
	private bool _selectedPlayer = true;	// 自分は先行かそうでないか

	/// <summary>
	/// Pieces placed per side. These also number new piece names and let JudgeScene detect a full
	/// board at 32 each, which is all 64 cells.
	/// </summary>
	private int _player1Counter;
	private int _player2Counter;

	private Transform _cameraEyeTransform;
	/// <summary>
	/// The piece being held: the human's drag, or in one-player mode the AI's piece from ThinkAI
	/// until its tween callback clears it.
	/// </summary>
	private GameObject _grabObject;
	private GameObject _alignedObject;	// 配置可能な場合オブジェクトが整列するポールが入る
	private GameObject _player1Sphere;
	private GameObject _player2Sphere;
	private Transform _hintSphereTransform;
	private Transform _cursorTransform;

	private float _skyboxRotation;

	private bool _aiThinking;

	/// <summary>
	/// Shared with the recursive CheckMinMax. The counter counts calls for logging, and the best
	/// fields are overwritten at whatever depth finds a win or a better score. ThinkAI and
	/// ShowHintSphere reset them to -1 before each search and read them afterwards.
	/// </summary>
	private int _minMaxCounter;
	private int _minMaxBestX;
	private int _minMaxBestY;
	private int _minMaxBestZ;

	/// <summary>
	/// CheckBattleDiagonal writes these on every call, the other checks only on a match. Because
	/// CheckBattle stops at the first match, they hold the winning line after it returns nonzero.
	/// </summary>
	private int[] _checkIndicesX = new int[4];	// Resultの各オブジェクトで四目がそろっていた場合に光らせるオブジェクトのインデックなど
	private int[] _checkIndicesY = new int[4];
	private int[] _checkIndicesZ = new int[4];

	/// <summary>
	/// The last placed piece and its cell, set only in two-player mode while the game continues.
	/// UndoBattle consumes it once and nulls it.
	/// </summary>
	private GameObject _undoObject;
	private int _undoIndexX;
	private int _undoIndexY;
	private int _undoIndexZ;

	// ---

	public AudioSource sePut;
	/// <summary>
	/// sePut plays on each placement and each hint, seOK in StartGame, seClear on a result, and
	/// seCancel in ReturnToTitle and UndoBattle.
	/// </summary>
	public AudioSource se2;
	public AudioSource seOK;
	public AudioSource se4;
	public AudioSource seClear;
	public AudioSource seCancel;

	/// <summary>
	/// The skybox ChangeSkybox applies next, cycling 0 to 4; any other value makes ChangeSkybox do
	/// nothing.
	/// </summary>
	public int skyboxIndex;

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		// Caches scene objects and hides both player spheres until ResetScene drops them in.
		// Creates 16 hidden poles named pole_0 to pole_15; their numbers are later parsed back as
		// x = n % 4, z = n / 4.
		Debug.Log ("-> TITLE");

		_canvas = GameObject.Find("Canvas");
		_cameraEyeTransform = GameObject.Find("Camera").transform;
		_player1Sphere = GameObject.Find("Scene").transform.Find("Player1Sphere").gameObject;
		_player2Sphere = GameObject.Find("Scene").transform.Find("Player2Sphere").gameObject;
		_player1Sphere.SetActive(false);
		_player2Sphere.SetActive(false);
		_hintSphereTransform = GameObject.Find("Scene").transform.Find("HintSphere");
		_cursorTransform = GameObject.Find("Scene").transform.Find("Cursor");

		GameObject polesOwner = GameObject.Find("Scene/Poles");
		for (int i=0; i<16; i++) {
			GameObject pole = Util.Create(polesOwner, "Pole", "pole_" + i);
			pole.SetActive(false);
		}
		// Bottom layer set by hand: the four corners, then the eight edge cells, then the four
		// centre cells.
		_evaluations[0,0,0] = _evaluations[0,0,3] = _evaluations[3,0,3] = _evaluations[3,0,0] = 100;
		_evaluations[0,0,1] = _evaluations[0,0,2] = _evaluations[2,0,0] = _evaluations[1,0,0] = 95;
		_evaluations[1,0,3] = _evaluations[2,0,3] = _evaluations[3,0,2] = _evaluations[3,0,1] = 95;
		_evaluations[1,0,1] = _evaluations[1,0,2] = _evaluations[2,0,1] = _evaluations[2,0,2] = 90;
		// Each higher layer copies the one below minus 10, so a corner reads 100, 90, 80, 70 from
		// bottom to top and a centre cell ends at 60.
		for (int y=1; y<4; y++) {
			for (int x=0; x<4; x++) {
				for (int z=0; z<4; z++) {
					_evaluations[x,y,z] = _evaluations[x,y-1,z] - 10;
				}
			}
		}

		SetSkybox();
	}
	
	// Update is called once per frame
	void Update () {
		// Only the handler for the current state runs, and that choice is made once per frame; a
		// state set during a handler takes effect on the next frame.
		switch (_gameState) {
		case GameState.TITLE:
			UpdateTitle();
			break;
		case GameState.DETECTION:
			UpdateDetection();
			break;
		case GameState.START:
			UpdateStart();
			break;
		case GameState.BATTLE:
			UpdateBattle();
			break;
		case GameState.RESULT:
			UpdateResult();
			break;
		}

		// 常時更新
		RenderSettings.skybox.SetFloat("_Rotation", Time.time + _skyboxRotation);
		// Called after the state handlers, so every handler has read this frame's InputUtil state
		// first.
		InputUtil.PostUpdate();
	}
	
	private void UpdateTitle() {
		// A drag turns the scene root about Y, the camera about X, and shifts the sky's rotation
		// offset. The same controls run in RESULT, and in BATTLE when nothing is held.
		if (InputUtil.GetState() == InputUtil.State.Moved) {
			Vector3 p = InputUtil.GetDeltaPosition();
			transform.Rotate(new Vector3(0.0f, p.x * -0.5f, 0.0f));
			_cameraEyeTransform.Rotate(new Vector3(p.y * -0.5f, 0.0f, 0.0f));
			_skyboxRotation += InputUtil.GetDeltaPosition().x * 0.1f;
		}
	}

	private void UpdateDetection() {
		// DETECTION lasts exactly one frame, so ResetScene runs once; START then idles until
		// ResetScene's last tween sets BATTLE.
		Debug.Log ("-> START");
		_gameState = GameState.START;

		ResetScene();
	}

	private void UpdateStart() {
	}

	private void UpdateBattle() {
		ControlBattleScene();
	}

	private void UpdateResult() {
		if (InputUtil.GetState() == InputUtil.State.Moved) {
			Vector3 p = InputUtil.GetDeltaPosition();
			transform.Rotate(new Vector3(0.0f, p.x * -0.5f, 0.0f));
			_cameraEyeTransform.Rotate(new Vector3(p.y * -0.5f, 0.0f, 0.0f));
			_skyboxRotation += InputUtil.GetDeltaPosition().x * 0.1f;
		}
	}

	/// <summary>
	/// Both _isPlayer1 and _selectedPlayer get isPlayer1, so the side the human picks also moves
	/// first in one-player mode.
	/// </summary>
	public void StartGame(bool isOnePlayer, bool isPlayer1) {
		Debug.Log ("-> DETECTION");
		_gameState = GameState.DETECTION;

		_isOnePlayer = isOnePlayer;
		_isPlayer1 = isPlayer1;
		_selectedPlayer = isPlayer1;
		_aiThinking = false;

		_cameraEyeTransform.DOLocalRotate(new Vector3(30.0f, -40.0f, 0.0f), 0.5f).SetEase(Ease.OutExpo);
		SetSkybox();

		seOK.Play();
	}
	
	/// <summary>
	/// Empties the board, destroys every placed piece, and hides the poles, the highlight spheres
	/// and both player spheres.
	/// </summary>
	public void ReturnToTitle() {
		Debug.Log ("-> TITLE");
		_gameState = GameState.TITLE;

		// オブジェクトを削除
		for (int z=0; z<4; z++) {
			for (int y=0; y<4; y++) {
				for (int x=0; x<4; x++) {
					_objectTypes[x,y,z] = 0;
				}
			}
		}
		GameObject player1Objects = GameObject.Find("Scene/Player1Objects");
		GameObject player2Objects = GameObject.Find("Scene/Player2Objects");
		int countP1Objects = player1Objects.transform.childCount;
		int countP2Objects = player2Objects.transform.childCount;
		// Object.Destroy takes effect at the end of the frame, so the children stay in place and
		// indexing up to the count taken before the loop reaches each one.
		for (int i=0; i<countP1Objects; i++) {
			Object.Destroy(player1Objects.transform.GetChild(i).gameObject);
		}
		for (int i=0; i<countP2Objects; i++) {
			Object.Destroy(player2Objects.transform.GetChild(i).gameObject);
		}
		GameObject polesParent = GameObject.Find("Scene/Poles");
		for (int i=0; i<polesParent.transform.childCount; i++) {
			polesParent.transform.GetChild(i).gameObject.SetActive(false);
		}

		// 結果表示用のチェックオブジェクトを非表示
		GameObject.Find("Scene").transform.Find("CheckSpheres").gameObject.SetActive(false);

		_player1Sphere.SetActive(false);
		_player2Sphere.SetActive(false);
		// オーディオ
		seCancel.Play();
	}

	private void SetSkybox() {
		// Local hour 7–14 is midday, 15–16 evening, 17–18 sunset, 19–4 midnight, 5–6 daybreak.
		int h = System.DateTime.Now.Hour;
		// Only the midday sky turns the light's lens flare on.
		bool day = false;
		if (7 <= h && h < 15) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/CloudyCrown_Midday") as Material;
			day = true;
		} else if (15 <= h && h < 17) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/CloudyCrown_Evening") as Material;
		} else if (17 <= h && h < 19) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/CloudyCrown_Sunset") as Material;
		} else if (19 <= h && h < 24) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/CloudyCrown_Midnight") as Material;
		} else if (0 <= h && h < 5) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/CloudyCrown_Midnight") as Material;
		} else if (5 <= h && h < 7) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/CloudyCrown_Daybreak") as Material;
		}
		// フレアの有無
		GameObject.Find("Directional Light").GetComponent<LensFlare>().enabled = day;
	}

	public void ChangeSkybox() {
		// Cycles midday, evening, sunset, midnight, daybreak and back to midday, regardless of the
		// clock.
		if (skyboxIndex == 0) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_01_Midday/CloudyCrown_Midday") as Material;
			skyboxIndex++;
		} else if (skyboxIndex == 1) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_02_Evening/CloudyCrown_Evening") as Material;
			skyboxIndex++;
		} else if (skyboxIndex == 2) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_04_Sunset/CloudyCrown_Sunset") as Material;
			skyboxIndex++;
		} else if (skyboxIndex == 3) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_03_Midnight/CloudyCrown_Midnight") as Material;
			skyboxIndex++;
		} else if (skyboxIndex == 4) {
			RenderSettings.skybox = Resources.Load("Materials/FarlandSkies/Skyboxes/CloudyCrown_05_Daybreak/CloudyCrown_Daybreak") as Material;
			skyboxIndex = 0;
		}
	}

	/// <summary>
	/// Clears the board and animates a new game in: the poles drop from y 50 to 6 one after
	/// another, then both player spheres drop. The player-2 sphere's completion callback is what
	/// switches to BATTLE, so UpdateStart does nothing until the intro ends.
	/// </summary>
	private void ResetScene() {
		// 各値を０でリセット
		_player1Counter = 0;
		_player2Counter = 0;
		_alignedObject = null;
		for (int z=0; z<4; z++) {
			for (int y=0; y<4; y++) {
				for (int x=0; x<4; x++) {
					_objectTypes[x,y,z] = 0;
				}
			}
		}

		GameObject poles = GameObject.Find("Scene/Poles");
		// Pole spacing is 20 / 4 = 5, and the first centre is -10 + 2.5 = -7.5, so centres fall at
		// -7.5, -2.5, 2.5 and 7.5 on each axis.
		float poleIntervalX = FIELD_SIZE/4.0f;
		float poleIntervalZ = FIELD_SIZE/4.0f;
		float posX = -poleIntervalX*2.0f + poleIntervalX*0.5f;
		float posZ = -poleIntervalZ*2.0f + poleIntervalZ*0.5f;
		float delay = 0.0f;
		// Child i goes to x = -7.5 + 5 × (i % 4), z = -7.5 + 5 × (i / 4): after every fourth pole
		// x restarts and z advances. This matches how pole names are decoded. Each pole starts 0.1
		// s after the previous one.
		for (int i=0; i<poles.transform.childCount; i++) {
			poles.transform.GetChild(i).gameObject.SetActive(true);

			poles.transform.GetChild(i).localPosition = new Vector3(posX, 50.0f, posZ);
			// DOKill stops any tween still running from an earlier game before the new drop
			// begins.
			poles.transform.GetChild(i).DOKill();
			poles.transform.GetChild(i).DOLocalMove(new Vector3(posX, 6.0f, posZ), 0.8f, false).SetEase(Ease.OutExpo).SetDelay(delay);

			posX += poleIntervalX;
			if (0 < i) {
				if ((i+1) % 4 == 0) {
					posX = -poleIntervalX*2.0f + poleIntervalX*0.5f;
					posZ += poleIntervalZ;
				}
			}
			delay += 0.1f;
		}

		// プレイヤー操作用のオブジェクトを用意
		delay += 0.3f;
		// After 16 poles the delay is 1.6 s, so with the extra 0.3 s both spheres start falling at
		// 1.9 s.
		_player1Sphere.SetActive(true);
		_player1Sphere.transform.localPosition = new Vector3(13.0f, 50.0f, 0.0f);
		_player1Sphere.transform.DOKill();
		_player1Sphere.transform.DOLocalMove(new Vector3(13.0f, 1.5f, 0.0f), 1.0f, false).SetEase(Ease.OutExpo).SetDelay(delay);
		_player2Sphere.SetActive(true);
		_player2Sphere.transform.localPosition = new Vector3(-13.0f, 50.0f, 0.0f);
		_player2Sphere.transform.DOKill();
		// Fires about 2.9 s into the intro. It sets BATTLE, pulses the sphere of the side to move,
		// and turns the scene toward that side (0° for player 1, -65° for player 2). It also
		// slides the title panel out and the battle buttons in.
		_player2Sphere.transform.DOLocalMove(new Vector3(-13.0f, 1.5f, 0.0f), 1.0f, false).SetEase(Ease.OutExpo).SetDelay(delay).OnComplete(() => {
			Debug.Log ("-> BATTLE");
			_gameState = GameState.BATTLE;
			RippleSphereObject(_isPlayer1);
			if (_isPlayer1) {
				transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutExpo).SetDelay(0.5f);
			} else {
				transform.DOLocalRotate(new Vector3(0.0f, -65.0f, 0.0f), 0.5f).SetEase(Ease.OutExpo).SetDelay(0.5f);
			}
			_canvas.transform.Find("Screen/TitlePanel/Panel").gameObject.GetComponent<RectTransform>().DOAnchorPosY(1250.0f, 1.0f, false).SetEase(Ease.OutExpo);
			_canvas.transform.Find("Screen/BattlePanel/HintButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(800.0f, 1.5f, false).SetEase(Ease.OutExpo).SetDelay(1.0f);
			_canvas.transform.Find("Screen/BattlePanel/SoundButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(800.0f, 1.5f, false).SetEase(Ease.OutExpo).SetDelay(1.0f);
			_canvas.transform.Find("Screen/BattlePanel/HomeButton").gameObject.GetComponent<RectTransform>().DOAnchorPosY(800.0f, 1.5f, false).SetEase(Ease.OutExpo).SetDelay(1.0f);
			_canvas.GetComponent<CanvasController>().ShowCounter(true);
			_canvas.GetComponent<CanvasController>().SetPlayerSign(_isPlayer1, 0.5f, false);
		});
	}

	// 入力状態によるゲームの制御
	private void ControlBattleScene() {
		// Pieces respond to input only in two-player mode, or on the human's turn in one-player
		// mode; grab, drag and drop are keyed on this frame's InputUtil state.
		InputUtil.State state = InputUtil.GetState();
		Vector3 delta = InputUtil.GetDeltaPosition();

		if ((_isOnePlayer && _isPlayer1 == _selectedPlayer) || _isOnePlayer == false) {
			if (_grabObject == null) {
				if (state == InputUtil.State.Beganed) {
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity) == true) {
						// A press must hit the sphere of the side to move. The new piece spawns
						// there enlarged to 3.75 with its collider off, so the drag raycasts pass
						// through it to the poles behind.
						if (hit.collider.gameObject.name == "Player1Sphere" && _isPlayer1) {
							GameObject player1Objects = GameObject.Find("Scene/Player1Objects");
							_grabObject = Util.Create(player1Objects, "Player1Sphere", "player1Object_" + _player1Counter);
							_grabObject.transform.position = hit.collider.gameObject.transform.position;
							_grabObject.transform.localScale = new Vector3(3.75f, 3.75f, 3.75f);
							_grabObject.GetComponent<SphereCollider>().enabled = false;
						} else if (hit.collider.gameObject.name == "Player2Sphere" && _isPlayer1 == false) {
							GameObject player2Objects = GameObject.Find("Scene/Player2Objects");
							_grabObject = Util.Create(player2Objects, "Player2Sphere", "player2Object_" + _player2Counter);
							_grabObject.transform.position = hit.collider.gameObject.transform.position;
							_grabObject.transform.localScale = new Vector3(3.75f, 3.75f, 3.75f);
							_grabObject.GetComponent<SphereCollider>().enabled = false;
						}
					}
				}
			} else if (state == InputUtil.State.Moved) {
				// While dragging, each frame raycasts from the pointer and lets AlignObject either
				// snap the piece onto a pole or let it follow the hit point.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity) == true) {
					AlignObject(hit);
				}
			} else if (state == InputUtil.State.Ended || state == InputUtil.State.Canceled) {
				// 落とした場合置けそうなら置く
				if (_alignedObject == null) {
					// なければ消す
					Object.Destroy(_grabObject);
				} else {
					// あれば落とす
					LocateObject();
				}
				// LocateObject has flipped the turn by now. In one-player mode this test fails
				// after a placement, so _grabObject keeps the AI piece ThinkAI just created until
				// that piece's tween callback clears it. After a discarded drop the turn is
				// unchanged and the field is cleared here.
				if ((_isOnePlayer && _isPlayer1 == _selectedPlayer) || _isOnePlayer == false) {
					_grabObject = null;
				}
			}
		}

		// View rotation works when nothing is held, or while the AI's piece occupies _grabObject.
		if ((_grabObject == null || _aiThinking)) {

			// 画面操作によるシーン回転
			if (state == InputUtil.State.Moved) {
				transform.Rotate(new Vector3(0.0f, delta.x * -0.5f, 0.0f));
				_cameraEyeTransform.Rotate(new Vector3(delta.y * -0.5f, 0.0f, 0.0f));
				_skyboxRotation += InputUtil.GetDeltaPosition().x * 0.1f;
			}
		}
	}
	/// <summary>
	/// Decides on each drag frame whether the held piece can sit on the pole under the pointer.
	/// _alignedObject is non-null only when it can, and a drop checks exactly that.
	/// </summary>
	private void AlignObject(RaycastHit hit) {

		// 座標が枠じゃない場合は整列対象のポールをリセットする
		if (hit.collider.name.Contains("pole") == false) {
			_alignedObject = null;
			// フォロー中のオブジェクトは当たった位置を追う
			_grabObject.transform.position = hit.point;

			// カーソルを非表示
			_cursorTransform.gameObject.SetActive(false);
		} else {
			// そこのポールに置けるかどうか判定
			int poleNumber = int.Parse(hit.collider.gameObject.name.Replace("pole_", string.Empty));
			// Pole number n maps to column x = n % 4, z = n / 4; for example, pole_6 is x 2, z 1.
			int x = poleNumber % 4;	// 列
			int z = poleNumber / 4;
			int objectCountInPole = GetObjectCountInPole(x, z);

			// A pole already holding 4 pieces is handled the same as a miss.
			if (4 <= objectCountInPole) {
				_alignedObject = null;
				// フォロー中のオブジェクトは当たった位置を追う
				_grabObject.transform.position = hit.point;

				// カーソルを非表示
				_cursorTransform.gameObject.SetActive(false);
			} else {
				// y座標を調整し置けるようになる
				float objectY = 1.4f + objectCountInPole * OBJECT_SIZE;
				// The piece snaps over the pole at its next free height: with 2 pieces present it
				// sits at 1.4 + 2 × 2.8 = 7.0.
				_grabObject.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, objectY, hit.collider.gameObject.transform.position.z);

				// ホバー効果: ポールを少し伸ばして戻す
				_alignedObject = hit.collider.gameObject;
				// The pole's Y scale goes to 7 and back to 6 over 0.2 s, restarting on every drag
				// frame whose ray hits it.
				DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
				seq.Append(_alignedObject.transform.DOScale(new Vector3(1.0f, 7.0f, 1.0f), 0.1f).SetEase(Ease.OutCubic));
				seq.Append(_alignedObject.transform.DOScale(new Vector3(1.0f, 6.0f, 1.0f), 0.1f).SetEase(Ease.OutCubic));

				// カーソルを表示
				_cursorTransform.gameObject.SetActive(true);
				// The cursor marks the pole's base just below y 0.
				_cursorTransform.position = new Vector3(_alignedObject.transform.position.x, -0.05f, _alignedObject.transform.position.z);
			}
		}
	}
	/// <summary>
	/// Commits the piece at _grabObject to the lowest free height on _alignedObject. It then hands
	/// the turn over and checks for the end of the game. Both fields must be set on entry; the pole
	/// is cleared once used, so the next piece needs a new one.
	/// </summary>
	private void LocateObject() {
		// The counter goes up before JudgeScene runs, so its full-board test includes this piece.
		if (_grabObject.name.Contains("player1Object_")) {
			_player1Counter++;
		} else {
			_player2Counter++;
		}
		int poleNumber = int.Parse(_alignedObject.name.Replace("pole_", string.Empty));
		int x = poleNumber % 4;	// 列
		int z = poleNumber / 4;
		int objectCountInPole = GetObjectCountInPole(x, z);
		// The column's occupied count is the lowest free height. Character 6 of the name, the
		// digit right after "player", becomes the cell value 1 or 2.
		_objectTypes[x, objectCountInPole, z] = int.Parse(_grabObject.name.Substring(6, 1));
		_alignedObject = null;
		// The turn passes to the other side. The piece returns to scale 3.0 and its collider is
		// turned back on.
		_isPlayer1 = _isPlayer1 == false;
		_grabObject.GetComponent<SphereCollider>().enabled = true;
		_grabObject.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);

		// カーソルを非表示
		_cursorTransform.gameObject.SetActive(false);

		// オーディオ
		sePut.Play();

		// Only a continuing game records undo data (two-player only), marks the next side and
		// calls ThinkAI. ThinkAI does nothing unless it is now the AI's turn.
		if (JudgeScene() == false) {
			if (_isOnePlayer == false) {
				_undoObject = _grabObject;
				_undoIndexX = x;
				_undoIndexY = objectCountInPole;
				_undoIndexZ = z;
				_canvas.GetComponent<CanvasController>().ShowUndoButtno(true);
			}
			_canvas.GetComponent<CanvasController>().SetPlayerSign(_isPlayer1, 0.25f, false);
			RippleSphereObject(_isPlayer1);
			ThinkAI();
		} else {
			_canvas.GetComponent<CanvasController>().SetPlayerSign(false, 0.0f, true);
		}
		_canvas.GetComponent<CanvasController>().UpdateCounter(_player1Counter, _player2Counter);
	}
	/// <summary>
	/// Takes back the last two-player move once. Flipping the turn back first makes _isPlayer1 name
	/// the side that placed the undone piece, so that side's counter drops and it moves again.
	/// </summary>
	public void UndoBattle() {
		if (_undoObject != null) {
			_isPlayer1 = _isPlayer1 == false;
			if (_isPlayer1) {
				_player1Counter--;
			} else {
				_player2Counter--;
			}
			Object.Destroy(_undoObject);
			_undoObject = null;
			_objectTypes[_undoIndexX, _undoIndexY, _undoIndexZ] = 0;

			_canvas.GetComponent<CanvasController>().SetPlayerSign(_isPlayer1, 0.25f, false);
			RippleSphereObject(_isPlayer1);
			seCancel.Play();
		}
	}

	/// <summary>
	/// Acts only on the AI's turn in one-player mode. It searches 3 or 4 plies (Random.Range's int
	/// upper bound is exclusive) with random column scan directions, so equal-scored moves can
	/// differ between games.
	/// </summary>
	private void ThinkAI() {
		if (_isOnePlayer && _isPlayer1 != _selectedPlayer) {
			_aiThinking = true;
			bool iterateX = Random.Range(0, 100) < 50;
			bool iterateZ = Random.Range(0, 100) < 50;
			int n = Random.Range(3, 5);
			_minMaxBestX = -1;
			_minMaxBestY = -1;
			_minMaxBestZ = -1;
			_minMaxCounter = 0;
			int e = CheckMinMax(n, _isPlayer1, iterateX, iterateZ, 0, 0, 0);
			Debug.Log("A player" + (_isPlayer1 ?"1":"2") + ": eval: " + e + ", n: " + n + ", counter: " + _minMaxCounter + ", best: " + _minMaxBestX + ", " + _minMaxBestY + ", " + _minMaxBestZ);
			// The AI piece is created far above the scene, with the same held scale and disabled
			// collider as a human grab.
			if (_isPlayer1) {
				GameObject player1Objects = GameObject.Find("Scene/Player1Objects");
				_grabObject = Util.Create(player1Objects, "Player1Sphere", "player1Object_" + _player1Counter);
				_grabObject.transform.position = new Vector3(0.0f, 100000.0f, 0.0f);
				_grabObject.transform.localScale = new Vector3(3.75f, 3.75f, 3.75f);
				_grabObject.GetComponent<SphereCollider>().enabled = false;
			} else {
				GameObject player2Objects = GameObject.Find("Scene/Player2Objects");
				_grabObject = Util.Create(player2Objects, "Player2Sphere", "player2Object_" + _player2Counter);
				_grabObject.transform.position = new Vector3(0.0f, 100000.0f, 0.0f);
				_grabObject.transform.localScale = new Vector3(3.75f, 3.75f, 3.75f);
				_grabObject.GetComponent<SphereCollider>().enabled = false;
			}
			// The 1-unit move over 0.1 s acts as a delay. Its callback mounts the piece on pole_(x
			// + 4z) at the best column's free height and commits it through LocateObject. That
			// hands the turn back to the human, so the ThinkAI call inside does nothing.
			_grabObject.transform.DOLocalMoveY(100001.0f, 0.1f, false).OnComplete(() => {
				// best位置にmountする
				GameObject poles = GameObject.Find("Scene/Poles");
				_alignedObject = poles.transform.Find("pole_" + (_minMaxBestX + _minMaxBestZ * 4)).gameObject;
				Vector3 polePos = _alignedObject.transform.position;
				float objectY = 1.4f + GetObjectCountInPole(_minMaxBestX, _minMaxBestZ) * OBJECT_SIZE;
				_grabObject.transform.position = new Vector3(polePos.x, objectY, polePos.z);
				LocateObject();

				// AI終了
				_grabObject = null;
				// A still-set _grabObject would block the human's next grab, and _aiThinking would
				// keep view rotation enabled while a piece is held.
				_aiThinking = false;
			});
		}
	}
	/// <summary>
	/// Pulses a player's sphere from 2.8 to 4.2 (2.8 × 1.5) and back, 0.1 s each way; it is called
	/// at each turn change.
	/// </summary>
	public void RippleSphereObject(bool isPlayer1) {
		float scale = OBJECT_SIZE * 1.5f;
		if (isPlayer1) {
			DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
			seq.Append(_player1Sphere.transform.DOScale(new Vector3(scale, scale, scale), 0.1f).SetEase(Ease.OutCubic));
			seq.Append(_player1Sphere.transform.DOScale(new Vector3(OBJECT_SIZE, OBJECT_SIZE, OBJECT_SIZE), 0.1f).SetEase(Ease.OutCubic));
		} else {
			DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
			seq.Append(_player2Sphere.transform.DOScale(new Vector3(scale, scale, scale), 0.1f).SetEase(Ease.OutCubic));
			seq.Append(_player2Sphere.transform.DOScale(new Vector3(OBJECT_SIZE, OBJECT_SIZE, OBJECT_SIZE), 0.1f).SetEase(Ease.OutCubic));
		}
	}
	/// <summary>
	/// Counts the occupied cells in a column. Because columns fill from the bottom, this equals the
	/// next free height, and 4 means full.
	/// </summary>
	private int GetObjectCountInPole(int x, int z) {
		int c = 0;
		for (int i=0; i<4; i++) {
			if (_objectTypes[x, i, z] != 0) {
				c += 1;
			}
		}
		return c;
	}

	// return: false -> 試合終了ではない
	private bool JudgeScene() {
		// Ends the game on a full board or on a line of four, switching to RESULT and setting up
		// the result display before returning true. Lines are searched only once at least 4 pieces
		// are down in total.
		bool isInactive = false;
		if (32 <= _player1Counter && 32 <= _player2Counter) {
			isInactive = true;
		}

		// Result状態を判定: 四目が揃ってたら
		int result = 0;	// -1: プレイヤー2, 1: プレイヤー1, 0: ない
		if (4 <= _player1Counter + _player2Counter) {
			result = CheckBattle();
		}

		if (isInactive || result != 0) {
			Debug.Log ("-> RESULT");
			_gameState = GameState.RESULT;

			SetupResultScene(result);

			return true;
		}
		return false;
	}

	// return: 0(なし): 勝負なし, 1: プレイヤー1の勝ち, -1: プレイヤー2の勝ち
	private int CheckBattle() {

		// 前後方向: x
		for (int y=0; y<4; y++) {
			// Tries all 76 lines in a fixed order and returns on the first match: 16 each along x,
			// height and z, then 24 plane diagonals, then 4 space diagonals. A raw cell value of 2
			// is mapped to -1, so player 1 wins with 1 and player 2 with -1.
			for (int z=0; z<4; z++) {
				int checksum = CheckBattleLine(0, y, z, 1, 0, 0);
				if (checksum != 0) {
					return checksum == 2 ? -1 : checksum;
				}
			}
		}

		// 上下方向: y
		for (int z=0; z<4; z++) {
			for (int x=0; x<4; x++) {
				int checksum = CheckBattleLine(x, 0, z, 0, 1, 0);
				if (checksum != 0) {
					return checksum == 2 ? -1 : checksum;
				}
			}
		}

		// 左右方向: z
		for (int y=0; y<4; y++) {
			for (int x=0; x<4; x++) {
				int checksum = CheckBattleLine(x, y, 0, 0, 0, 1);
				if (checksum != 0) {
					return checksum == 2 ? -1 : checksum;
				}
			}
		}

		// y一定の面での斜め
		for (int y=0; y<4; y++) {
			// Within height layer y: (0,y,0) to (3,y,3), then (0,y,3), (1,y,2), (2,y,1), (3,y,0),
			// because z starts at 3 with sign -1.
			int checksum = CheckBattleDiagonal(0, y, 0, 0, 1, 0, 0, 0, 0, 1, 1, 1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
			checksum = CheckBattleDiagonal(0, y, 0, 0, 1, 0, 0, 0, 3, 1, 1, -1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
		}

		// z一定の面での斜め
		for (int z=0; z<4; z++) {
			// Within layer z, the second diagonal starts at height 3 and descends, from (0,3,z) to
			// (3,0,z).
			int checksum = CheckBattleDiagonal(0, 0, z, 0, 0, 1, 0, 0, 0, 1, 1, 1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
			checksum = CheckBattleDiagonal(0, 0, z, 0, 0, 1, 0, 3, 0, 1, -1, 1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
		}

		// x一定の面での斜め
		for (int x=0; x<4; x++) {
			// Within layer x, the diagonals run over height and z; the second goes from (x,3,0)
			// down to (x,0,3).
			int checksum = CheckBattleDiagonal(x, 0, 0, 1, 0, 0, 0, 0, 0, 1, 1, 1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
			checksum = CheckBattleDiagonal(x, 0, 0, 1, 0, 0, 0, 3, 0, 1, -1, 1);
			if (checksum != 0) {
				return checksum == 2 ? -1 : checksum;
			}
		}

		// 立体の対角線
		return CheckBattleSolidDiagonal();
	}

	// return: 0(なし): 成立せず, 1: プレイヤー1の勝ち, 2: プレイヤー2の勝ち
	private int CheckBattleLine(int x, int y, int z, int addx, int addy, int addz) {
		// Compares four cells stepping by (addx, addy, addz) from a start cell. Callers start at
		// index 0 on the stepping axis with a step of 1, so every index stays within 0 to 3.
		// Returns the raw value 1 or 2, and records the cells only on a match.
		int a = _objectTypes[x, y, z];
		if (a == 0) {
			return 0;
		}
		if (a == _objectTypes[x+(addx*1), y+(addy*1), z+(addz*1)]
			&& a == _objectTypes[x+(addx*2), y+(addy*2), z+(addz*2)]
			&& a == _objectTypes[x+(addx*3), y+(addy*3), z+(addz*3)]) {
			_checkIndicesX[0] = x;
			_checkIndicesY[0] = y;
			_checkIndicesZ[0] = z;
			_checkIndicesX[1] = x+(addx*1);
			_checkIndicesY[1] = y+(addy*1);
			_checkIndicesZ[1] = z+(addz*1);
			_checkIndicesX[2] = x+(addx*2);
			_checkIndicesY[2] = y+(addy*2);
			_checkIndicesZ[2] = z+(addz*2);
			_checkIndicesX[3] = x+(addx*3);
			_checkIndicesY[3] = y+(addy*3);
			_checkIndicesZ[3] = z+(addz*3);

			return a;
		}
		return 0;
	}

	// mask: 固定する軸, start/sign: 残りの軸の開始位置と向き
	private int CheckBattleDiagonal(int x, int y, int z, int maskX, int maskY, int maskZ, int startX, int startY, int startZ, int signX, int signY, int signZ) {
		// 座標を算出
		int[] xs = new int[4];
		// The axis with mask 1 stays at the passed coordinate, and each other axis runs start + i
		// × sign. For example, mask (0,1,0), start (0,0,3), sign (1,1,-1) with y 2 gives (0,2,3),
		// (1,2,2), (2,2,1), (3,2,0). These go into _checkIndices before the test, so they change
		// even when nothing matches.
		int[] ys = new int[4];
		int[] zs = new int[4];
		for (int i=0; i<4; i++) {
			xs[i] = _checkIndicesX[i] = (startX + i * signX) * (maskX == 1 ? 0 : 1) + x * maskX;
			ys[i] = _checkIndicesY[i] = (startY + i * signY) * (maskY == 1 ? 0 : 1) + y * maskY;
			zs[i] = _checkIndicesZ[i] = (startZ + i * signZ) * (maskZ == 1 ? 0 : 1) + z * maskZ;
		}

		// 4つが揃っているか
		int a = _objectTypes[xs[0], ys[0], zs[0]];
		// An empty first cell ends the check, so an all-empty line never counts.
		if (a == 0) {
			return 0;
		}
		if (a == _objectTypes[xs[1], ys[1], zs[1]]
			&& a == _objectTypes[xs[2], ys[2], zs[2]]
			&& a == _objectTypes[xs[3], ys[3], zs[3]]) {
			return a;
		}

		return 0;
	}

	// 立体の対角線4本をチェック
	private int CheckBattleSolidDiagonal() {
		// Tests the four corner-to-corner diagonals; the three comparisons together require four
		// equal, non-empty cells. Unlike CheckBattleLine, each branch maps 2 to -1 itself.
		int a = _objectTypes[0, 0, 0];
		int b = _objectTypes[1, 1, 1];
		int c = _objectTypes[2, 2, 2];
		int d = _objectTypes[3, 3, 3];
		if (a != 0 && a == b && c == d && a == d) {
			_checkIndicesX[0] = 0;
			_checkIndicesY[0] = 0;
			_checkIndicesZ[0] = 0;
			_checkIndicesX[1] = 1;
			_checkIndicesY[1] = 1;
			_checkIndicesZ[1] = 1;
			_checkIndicesX[2] = 2;
			_checkIndicesY[2] = 2;
			_checkIndicesZ[2] = 2;
			_checkIndicesX[3] = 3;
			_checkIndicesY[3] = 3;
			_checkIndicesZ[3] = 3;
			return a == 2 ? -1 : a;
		}

		int e = _objectTypes[0, 3, 0];
		int f = _objectTypes[1, 2, 1];
		int g = _objectTypes[2, 1, 2];
		int h = _objectTypes[3, 0, 3];
		if (e != 0 && e == f && g == h && e == h) {
			_checkIndicesX[0] = 0;
			_checkIndicesY[0] = 3;
			_checkIndicesZ[0] = 0;
			_checkIndicesX[1] = 1;
			_checkIndicesY[1] = 2;
			_checkIndicesZ[1] = 1;
			_checkIndicesX[2] = 2;
			_checkIndicesY[2] = 1;
			_checkIndicesZ[2] = 2;
			_checkIndicesX[3] = 3;
			_checkIndicesY[3] = 0;
			_checkIndicesZ[3] = 3;
			return e == 2 ? -1 : e;
		}

		int i = _objectTypes[3, 0, 0];
		int j = _objectTypes[2, 1, 1];
		int k = _objectTypes[1, 2, 2];
		int l = _objectTypes[0, 3, 3];
		if (i != 0 && i == j && k == l && i == l) {
			_checkIndicesX[0] = 3;
			_checkIndicesY[0] = 0;
			_checkIndicesZ[0] = 0;
			_checkIndicesX[1] = 2;
			_checkIndicesY[1] = 1;
			_checkIndicesZ[1] = 1;
			_checkIndicesX[2] = 1;
			_checkIndicesY[2] = 2;
			_checkIndicesZ[2] = 2;
			_checkIndicesX[3] = 0;
			_checkIndicesY[3] = 3;
			_checkIndicesZ[3] = 3;
			return i == 2 ? -1 : i;
		}

		int m = _objectTypes[3, 3, 0];
		int n = _objectTypes[2, 2, 1];
		int o = _objectTypes[1, 1, 2];
		int p = _objectTypes[0, 0, 3];
		if (m != 0 && m == n && o == p && m == p) {
			_checkIndicesX[0] = 3;
			_checkIndicesY[0] = 3;
			_checkIndicesZ[0] = 0;
			_checkIndicesX[1] = 2;
			_checkIndicesY[1] = 2;
			_checkIndicesZ[1] = 1;
			_checkIndicesX[2] = 1;
			_checkIndicesY[2] = 1;
			_checkIndicesZ[2] = 2;
			_checkIndicesX[3] = 0;
			_checkIndicesY[3] = 0;
			_checkIndicesZ[3] = 3;
			return m == 2 ? -1 : m;
		}

		return 0;
	}

	private int CheckMinMax(int nest, bool isPlayer1, bool iterateX, bool iterateZ, int x_, int y_, int z_) {

		_minMaxCounter += 1;
		// At depth 0 the score is the static value of the cell just tried. The root call's 0,0,0
		// arguments are never read, since its depth is above 0.
		if (nest == 0) {
			return _evaluations[x_, y_, z_];
		}

		// v starts at 1 for player 1 and at -1 for player 2, and keeps the best score seen at this
		// level.
		int v = isPlayer1 ? 1 : -1;
		int beginX, endX, signX;
		// Each flag picks a forward or backward scan along its axis. Each level flips both flags,
		// so consecutive plies scan in opposite directions.
		if (iterateX) {
			beginX = 0;
			endX = 4;
			signX = 1;
		} else {
			beginX = 3;
			endX = -1;
			signX = -1;
		}
		int beginZ, endZ, signZ;
		if (iterateZ) {
			beginZ = 0;
			endZ = 4;
			signZ = 1;
		} else {
			beginZ = 3;
			endZ = -1;
			signZ = -1;
		}
		// Because the comparisons below are strict, the first column in scan order wins ties.
		for (int z=beginZ; z!=endZ; z+=signZ) {
			for (int x=beginX; x!=endX; x+=signX) {
				int y = GetObjectCountInPole(x, z);
				if (4 <= y) {
					continue;
				}

				// Each trial writes the side's value at the column's free height, and every path
				// below clears it before the next trial or a return, so the board ends the search
				// unchanged.
				_objectTypes[x, y, z] = isPlayer1 ? 1 : 2;
				// A trial that completes a line records that cell and returns 1000 for either
				// side, stopping this level. CheckBattle also overwrites _checkIndices here, and
				// the next JudgeScene rewrites them.
				int result = CheckBattle();
				if (result != 0) {
					_objectTypes[x, y, z] = 0;

					_minMaxBestX = x;
					_minMaxBestY = y;
					_minMaxBestZ = z;
					return 1000;
				}
				int e = CheckMinMax(nest - 1, isPlayer1 == false, iterateX == false, iterateZ == false, x, y, z);
				_objectTypes[x, y, z] = 0;

				// Player 1 keeps a reply only when its score is below v, player 2 only when it is
				// above v. Each such change records the trial cell in the shared best fields.
				if (isPlayer1) {
					if (e < v) {
						v = e;
						_minMaxBestX = x;
						_minMaxBestY = y;
						_minMaxBestZ = z;
					}
				} else {
					if (v < e) {
						v = e;
						_minMaxBestX = x;
						_minMaxBestY = y;
						_minMaxBestZ = z;
					}
				}
			}
		}

		return v;
	}

	/// <summary>
	/// Runs a fixed 3-ply search for the side to move, which leaves the board unchanged, and
	/// flashes a sphere at the chosen cell that shrinks from scale 4 to 0 over 1 s. renderQueue
	/// 4000 is Unity's Overlay queue, so the hint draws after ordinary and transparent geometry.
	/// </summary>
	public void ShowHintSphere() {
			bool iterateX = Random.Range(0, 100) < 50;
			bool iterateZ = Random.Range(0, 100) < 50;
			_minMaxBestX = -1;
			_minMaxBestY = -1;
			_minMaxBestZ = -1;
			_minMaxCounter = 0;
			int e = CheckMinMax(3, _isPlayer1, iterateX, iterateZ, 0, 0, 0);
			Debug.Log("player" + (_isPlayer1 ?"1":"2") + ": eval: " + e + ", counter: " + _minMaxCounter + ", best: " + _minMaxBestX + ", " + _minMaxBestY + ", " + _minMaxBestZ);
			{
				GameObject poles = GameObject.Find("Scene/Poles");
				// Child x + 4z is the pole ResetScene placed at column x, z, so indexing by child
				// finds the same pole that ThinkAI looks up by name.
				Vector3 polePos = poles.transform.GetChild(_minMaxBestX + _minMaxBestZ * 4).transform.position;
				float objectY = 1.4f + GetObjectCountInPole(_minMaxBestX, _minMaxBestZ) * OBJECT_SIZE;
				_hintSphereTransform.gameObject.SetActive(true);
				_hintSphereTransform.position = new Vector3(polePos.x, objectY, polePos.z);
				_hintSphereTransform.GetComponent<MeshRenderer>().material.renderQueue = 4000;
				_hintSphereTransform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
				_hintSphereTransform.DOKill();
				_hintSphereTransform.DOScale(0.0f, 1.0f).SetEase(Ease.InBack);
				sePut.Play();
			}
	}

	/// <summary>
	/// Moves the four highlight spheres onto the cells in _checkIndices using the pole-grid and
	/// stacking formulas: cell (3,2,0) lands at x 7.5, y 1.4 + 2 × 2.8 = 7.0, z -7.5. The Z spacing
	/// reuses poleIntervalX, the same 5 units because the field is square.
	/// </summary>
	private void SetupResultScene(int result) {
		GameObject checkSpheres = GameObject.Find("Scene").transform.Find("CheckSpheres").gameObject;
		checkSpheres.SetActive(true);
		float poleIntervalX = FIELD_SIZE/4.0f;
		for (int i=0; i<4; i++) {
			float objectX = -poleIntervalX*2.0f + poleIntervalX*0.5f + _checkIndicesX[i] * poleIntervalX;
			float objectY = 1.4f + _checkIndicesY[i] * OBJECT_SIZE;
			float objectZ = -poleIntervalX*2.0f + poleIntervalX*0.5f + _checkIndicesZ[i] * poleIntervalX;
			checkSpheres.transform.GetChild(i).transform.localPosition = new Vector3(objectX, objectY, objectZ);
		}

		// 勝者表示
		_canvas.transform.Find("Screen/ResultPanel").gameObject.SetActive(true);
		// result is 1 for player 1, -1 for player 2, or 0 when the board filled with no line.
		_canvas.GetComponent<CanvasController>().SetResult(result);
		
		// カーソルを非表示
		_cursorTransform.gameObject.SetActive(false);

		// オーディオ
		seClear.Play();
	}
}
