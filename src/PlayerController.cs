using UnityEngine;
using LTGame;
using LTGame.Res;
using MainGame;

/// <summary>
/// The rope of a player: the hook point on the ceiling, the full rope length to it and the part
/// of the rope already thrown.
/// </summary>
public class LinkData
{
	public Vector3 linkPos;
	public float linkLength;
	public float currentLinkLength;
}

/// <summary>
/// The player object: input, the rope, the model and ride, turning, and what it touches. The
/// player states in ModelPlayer move it through velocity and linkData.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// How far the rope reaches; a throw that finds no ceiling hooks in the water at this length.
	/// </summary>
	const float MAX_LINK_DISTANCE = 12f;
	/// <summary>
	/// Rope length the idle swing hangs on.
	/// </summary>
	const float IDLE_LINK_LENGTH = 4f;
	/// <summary>
	/// Degrees a second of the spin after a long swing.
	/// </summary>
	const float ROTATE_SPEED = 540f;
	/// <summary>
	/// How fast the body turns toward the rope (or upright while flying).
	/// </summary>
	const float TURN_SPEED = 10f;

	const int AUDIO_COIN_ID = 7200009;
	const int AUDIO_ENERGY_ID = 7200019;
	const int AUDIO_CHEST_ID = 7200018;

	const string EFFECT_COIN = "cjb";
	const string EFFECT_FISH = "dise";

	/// <summary>
	/// Names of the ring's colliders (see the portal prefab).
	/// </summary>
	const string PORTAL_CENTER = "portal_center";
	const string PORTAL_BORDER = "portal_border";
	const string PORTAL_PASS = "portal_pass";

	public LinkCMP linkCmp;
	public Transform modelRoot;
	public GameObject rideRoot;
	public ParticleSystem linkParticle;

	/// <summary>
	/// Layers of the ceiling sticks the rope hooks on.
	/// </summary>
	[SerializeField]
	LayerMask _linkLayer;
	/// <summary>
	/// Layers of every stick; touching one ends the run.
	/// </summary>
	[SerializeField]
	LayerMask _stickLayer;

	GameObject _playerModel;
	GameObject _rideModel;
	/// <summary>
	/// The last ring counted, so a ring is counted once even when more of its colliders are met.
	/// </summary>
	Transform _lastPortal;

	public LinkData linkData { get; private set; } = new LinkData();

	public bool isCollided { get; set; }
	public bool isIdle { get; set; }
	public bool useRotate { get; set; }
	public bool autoRotate { get; set; }
	public bool isLinked { get; set; }
	public bool isMainPlayer { get; set; }
	public bool isLeft { get; set; }
	public float cacheScale { get; set; }
	public Vector3 velocity { get; set; }
	public int lastLinkX { get; set; }

	public bool isPressed {
		get {
			return Input.GetMouseButton(0);
		}
	}

	public int AUDIO_DEAD_ID { get; private set; }
	public int AUDIO_MOVE1_ID { get; private set; }
	public int AUDIO_MOVE2_ID { get; private set; }
	public int AUDIO_PRELINK_ID { get; private set; }

	public void Reset()
	{
		velocity = Vector3.zero;
		cacheScale = 1f;
		isCollided = false;
		isLinked = false;
		useRotate = false;
		isLeft = false;
		linkData.currentLinkLength = 0;
		_lastPortal = null;
		transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Hangs the player IDLE_LINK_LENGTH below the lowest ceiling stick over it.
	/// </summary>
	public void AdjustHeight()
	{
		Vector3 pos = transform.localPosition;
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(pos.x, 0), Vector2.up, 1000, _linkLayer);
		if(hit.transform != null) {
			pos.y = hit.point.y - IDLE_LINK_LENGTH;
			transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Finds the hook point along dir and starts a new rope toward it.
	/// </summary>
	public void CheckRaycast(Vector2 dir)
	{
		Vector3 from = transform.localPosition;
		Vector3 linkDir = new Vector3(dir.x, dir.y, 0).normalized;
		RaycastHit2D hit = Physics2D.Raycast(from, linkDir, MAX_LINK_DISTANCE, _linkLayer);
		if(hit.transform != null) {
			linkData.linkPos = new Vector3(hit.point.x, hit.point.y, 0);
		} else {
			linkData.linkPos = from + linkDir * MAX_LINK_DISTANCE;
		}
		linkData.linkLength = Vector3.Distance(from, linkData.linkPos);
		linkData.currentLinkLength = 0;
	}

	public void PlayParticle()
	{
		linkParticle.Play();
	}

	public void SwitchRide(EPlayerRideState state)
	{
		rideRoot.SetActive(state != EPlayerRideState.NO_RIDE);
	}

	/// <summary>
	/// Puts the character's model on the player and takes its sounds.
	/// </summary>
	public void LoadPlayer(ShopItem item)
	{
		if(_playerModel != null) {
			Destroy(_playerModel);
		}
		_playerModel = _LoadModel(item.prefabPath, modelRoot);
		AUDIO_PRELINK_ID = item.playerConfig.swing_audio;
		AUDIO_MOVE1_ID = item.playerConfig.move_audio;
		AUDIO_MOVE2_ID = item.playerConfig.move2_audio;
		AUDIO_DEAD_ID = item.playerConfig.dead_audio;
	}

	/// <summary>
	/// Puts the ride's model under the ride root, placed as the ride table says; it shows only in
	/// the reward stage (SwitchRide).
	/// </summary>
	public void LoadRide(ShopItem item)
	{
		if(_rideModel != null) {
			Destroy(_rideModel);
		}
		_rideModel = _LoadModel(item.rideData.modelPath, rideRoot.transform);
		_rideModel.transform.localPosition = item.rideData.position;
		_rideModel.transform.localEulerAngles = item.rideData.rotation;
		_rideModel.transform.localScale = item.rideData.scale;
	}

	GameObject _LoadModel(string path, Transform parent)
	{
		GameObject model = Instantiate(LTABLoader.instance.LoadDataImmediate<GameObject>(path));
		model.transform.SetParent(parent);
		model.transform.localPosition = Vector3.zero;
		model.transform.localEulerAngles = Vector3.zero;
		return model;
	}

	/// <summary>
	/// Spins while useRotate is set; otherwise, while autoRotate is set, turns the body toward the
	/// rope, or upright when not on it.
	/// </summary>
	void Update()
	{
		float angle = transform.rotation.eulerAngles.z;
		if(useRotate) {
			angle -= ROTATE_SPEED * Time.deltaTime;
		} else if(autoRotate) {
			float target = 0;
			if(isLinked) {
				Vector3 rope = linkData.linkPos - transform.localPosition;
				target = Vector2.SignedAngle(Vector2.up, rope);
			}
			float diff = ((target - angle) % 360 + 540) % 360 - 180;
			angle += diff * Mathf.Clamp01(TURN_SPEED * Time.deltaTime);
		} else {
			return;
		}
		transform.localEulerAngles = new Vector3(0, 0, angle);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		int stickLayer = _stickLayer;
		if((stickLayer & (1 << other.gameObject.layer)) != 0) {
			isCollided = true;
			return;
		}
		GameCoin coin = other.GetComponent<GameCoin>();
		if(coin != null) {
			_EatCoin(coin);
			return;
		}
		GameRaceFish fish = other.GetComponent<GameRaceFish>();
		if(fish != null) {
			_EatFish(fish);
			return;
		}
		if(other.name == PORTAL_CENTER || other.name == PORTAL_BORDER || other.name == PORTAL_PASS) {
			_ThroughPortal(other);
		}
	}

	/// <summary>
	/// A coin is paid in tokens and a copy of it flies to the token counter; energy fills the bar.
	/// </summary>
	void _EatCoin(GameCoin coin)
	{
		if(coin.coinType == GameCoin.ECoinType.COIN) {
			GameManager.instance.AddToken(coin.value);
			GlobalUnit.audioManager.PlayOneShot(AUDIO_COIN_ID);
			GameObject flyCoin = Instantiate(coin.gameObject);
			flyCoin.transform.position = coin.transform.position;
			// Without a target the copy's GameCoin does nothing; FlyCoin moves it.
			flyCoin.GetComponent<GameCoin>().targetPlayer = null;
			flyCoin.AddComponent<FlyCoin>();
		} else {
			GameManager.instance.AddEnergy(coin.value);
			GlobalUnit.audioManager.PlayOneShot(AUDIO_ENERGY_ID);
		}
		coin.gameObject.SetActive(false);
		_PlayEffect(EFFECT_COIN, coin.transform.position);
	}

	void _EatFish(GameRaceFish fish)
	{
		GameManager.instance.EatFish(fish.chestType);
		GlobalUnit.audioManager.PlayOneShot(AUDIO_CHEST_ID);
		fish.gameObject.SetActive(false);
		_PlayEffect(EFFECT_FISH, fish.transform.position);
	}

	/// <summary>
	/// The first collider of a ring met decides: its centre, its border, or the line behind it
	/// when the ring was passed by.
	/// </summary>
	void _ThroughPortal(Collider2D other)
	{
		Transform portal = other.transform.parent;
		if(portal == _lastPortal) {
			return;
		}
		_lastPortal = portal;
		if(other.name == PORTAL_CENTER) {
			GameManager.instance.ThroughCenter();
		} else if(other.name == PORTAL_BORDER) {
			GameManager.instance.ThroughBorder();
		} else {
			GameManager.instance.ThroughMissed();
		}
	}

	void _PlayEffect(string key, Vector3 position)
	{
		GameObject effect = AlnoLorObjPool.instance.GetObj(key);
		effect.transform.position = position;
		effect.SetActive(true);
	}
}
