/*
 * Gives scripts one place to reach the player and its companion components, and prepares object
 * pools for a level. Awake first runs the package and signing check. It then finds and caches the
 * Player, PlayerTween, the player's transform and its CharacterController2D, and the properties
 * return those cached values. GameManager.Start calls Init once per scene.
 */
using DG.Tweening;
using UnityEngine;

public class GameContext : MonoBehaviour
{
	Player player;
	PlayerTween playerTween;
	Transform playerTrans;
	CharacterController2D playerController;
	static GameContext mGameContext;

	/// <summary>
	/// Searches the scene on every access instead of keeping the first result. When no instance
	/// exists it creates one on a new object, and that object's Awake runs during AddComponent.
	/// </summary>
	public static GameContext Instance
	{
		get
		{
			mGameContext = FindObjectOfType<GameContext>();
			if (mGameContext == null)
			{
				GameObject gameObject = new GameObject("[GameContext]");
				mGameContext = gameObject.AddComponent<GameContext>();
			}
			return mGameContext;
		}
	}
	
	
	void Awake()
	{
		CheckSignaturePackage ();
		player = FindObjectOfType<Player>();
		playerTween = FindObjectOfType<PlayerTween> ();
		playerTrans = player.gameObject.transform;
		playerController = player.GetComponent<CharacterController2D> ();
	}

	/// <summary>
	/// Sets up DOTween with recycling, safe mode and verbose logging. It then spawns one instance
	/// of each pooled prefab at (-50, 0, 0) and despawns all of them within the same call.
	/// </summary>
	public void Init()
	{
		DOTween.Init (true, true, LogBehaviour.Verbose);
		Vector3 position =  new Vector3(-50,0,0);
		CoinNumber coinNumber = PoolUtil.Spawn<CoinNumber>("CoinNumber", position);
		coinNumber.SpinUp (0);
		MushRoom mushRoom = PoolUtil.Spawn<MushRoom>(Const.MUSHROOM_TAG, position);
		BlackBox coinBox = PoolUtil.Spawn<BlackBox>("CoinBox", position);
		FireBall fireball = PoolUtil.Spawn<FireBall>(Const.FIREBALL_TAG, position);
		Bonus bonusFlower = PoolUtil.Spawn<Bonus>(Const.FLOWER_TAG, position);
		BlackBox flowerBox = PoolUtil.Spawn<BlackBox>("FlowerBox", position);
		KoopaRoot koopaRoot = PoolUtil.Spawn<KoopaRoot>("KoopaRoot", position);
		BrickBreaker brickBreaker = PoolUtil.Spawn<BrickBreaker>("BrickBreaker", position);
		Coin coin = PoolUtil.Spawn<Coin>(Const.COIN_TAG, position);
		Bomb bomb = PoolUtil.Spawn<Bomb>("Bomb", position);
		KoopaNormal koopaNormal = PoolUtil.Spawn<KoopaNormal>("KoopaNormal", position);
		BlackBox mushRoomBox = PoolUtil.Spawn<BlackBox>("MushRoomBox", position);
		ShotItem shotItem = PoolUtil.Spawn<ShotItem>("ShotItem", position);
		Bonus bonusStar = PoolUtil.Spawn<Bonus>(Const.STAR_TAG, position);
		BlackBox starBox = PoolUtil.Spawn<BlackBox>("StarBox", position);

		PoolUtil.Despawn(coinNumber.transform);
		PoolUtil.Despawn(mushRoom.transform);
		PoolUtil.Despawn(coinBox.transform);
		PoolUtil.Despawn(fireball.transform);
		PoolUtil.Despawn(bonusFlower.transform);
		PoolUtil.Despawn(flowerBox.transform);
		PoolUtil.Despawn(koopaRoot.transform);
		PoolUtil.Despawn(brickBreaker.transform);
		PoolUtil.Despawn(coin.transform);
		PoolUtil.Despawn(bomb.transform);
		PoolUtil.Despawn(koopaNormal.transform);
		PoolUtil.Despawn(mushRoomBox.transform);
		PoolUtil.Despawn(shotItem.transform);
		PoolUtil.Despawn(bonusStar.transform);
		PoolUtil.Despawn(starBox.transform);
	}

	public Transform PlayerTrans
	{
		get
		{
			return playerTrans;
		}
	}

	public Player Player
	{
		get
		{
			return player;
		}
	}

	public PlayerTween PlayerTween
	{
		get
		{
			return playerTween;
		}
	}

	public CharacterController2D PlayerController
	{
		get
		{
			return playerController;
		}
	}

	/// <summary>
	/// Reads the running package name and its signing certificates through the Android Java bridge.
	/// It calls Application.Quit when the name differs from Const.PACKAGE_NAME or the hex hash
	/// differs from Const.SIGNATURE_HASHCODE.
	/// </summary>
	public void CheckSignaturePackage()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		string packageName = currentActivity.Call<string>("getPackageName");
		if(packageName != Const.PACKAGE_NAME)
		{
			Application.Quit();
		}

		// Passed as the flags argument to getPackageInfo so that the returned info includes the
		// signatures array.
		int GET_SIGNATURES = 64;

		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject> ("getPackageInfo" , packageName , GET_SIGNATURES);
		AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
		string hashCode = string.Empty;
		for (int i=0; i < signatures.Length; i++)
		{ 
			// Each hashCode is written as uppercase hexadecimal to match the constant's form; the
			// loop keeps only the value from the last signature.
			hashCode = signatures[i].Call<int>("hashCode").ToString("X");
		}
		if(hashCode != Const.SIGNATURE_HASHCODE)
		{
			Application.Quit();
		}
	}
}
