/*
 * Holds string constants shared across scripts: scene names, object tags, layer names, and the
 * expected package name and signature hash that GameContext checks at startup.
 */
using UnityEngine;

public class Const
{
	public const string PACKAGE_NAME = "com.norritor.super.ario.adventure";
	public const string PUBLISHER_NAME = "GO-Studio";
	public const string SIGNATURE_HASHCODE = "32728FF";
	/// <summary>
	/// Level scenes are named by appending the level number to this prefix, as in LevelNew1.
	/// Command builds the same names with its own literal, so both must change together.
	/// </summary>
	public const string LEVEL_SCENE_NAME = "LevelNew";
	public const string HOME_SCENE_NAME = "HomeScene";
	//Tag
	public const string PLAYER_TAG = "Player";
	public const string GOOMBA_TAG = "Goomba";
	public const string KOOPA_ROOT_TAG = "KoopaRoot";
	public const string KOOPA_NORMAL_TAG = "KoopaNormal";
	public const string BACKGROUND_TAG = "Background";
	public const string ENEMY_TAG = "Enemy";
	public const string BOUNDARY_TAG = "Boundary";
	public const string FIREBALL_TAG = "FireBall";
	public const string MUSHROOM_TAG = "MushRoom";
	public const string STAR_TAG = "StarBonus";
	public const string FLOWER_TAG = "FlowerBonus";
	public const string COIN_TAG = "Coin";
	public const string BRICK_TAG = "Brick";
	public const string BLACKBOX_TAG = "BlackBox";
	public const string ENTRYPIPE_TAG = "EntryPipe";
	public const string BOMB_TAG = "Bomb";
	public const string FIREPIPE_TAG = "FirePipe";
	public const string FLYKOOPA_TAG = "FlyKoopa";
	public const string WHEEL_TAG = "Wheel";
	public const string SHOT_TAG = "Shot";
	public const string SPIKE_TAG = "Spike";
	//Layer
	public const string UI_LAYER = "UI";
	public const string BACKGROUND_LAYER = "Background";
	public const string BONUS_LAYER = "Bonus";
	public const string PLAYER_LAYER = "Player";
	public const string SHOT_LAYER = "Shot";
	public const string ENEMY_LAYER = "Enemy";
	public const string KOOPAROOT_LAYER = "KoopaRoot";
	public const string COIN_LAYER = "Coin";
	public const string FLAG_LAYER = "Flag";
	public const string POPUP_LAYER = "Popup";
}
