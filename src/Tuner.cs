/*
 * Holds the game's tuning values and a fixed table of 30 level layouts, and copies the values for
 * the current level or score into static fields that other code reads. Awake stores the component
 * in the static instance and fills LevelList, so CupSpeed and CupSize work only after it has run;
 * both index LevelList with TechMgr.Datastore.GameDb.GameLevel. CupSpeedInfinity ignores the table
 * and derives the cup times from GlassBallInfinity.gamePoint and the speed-up arrays in GameDb.
 * CupSize applies PlayerCupSize plus an extra width taken from GameScene.attempNumber to every cup
 * in GlassBall.instance.CupList, and counter-scales their images and springs. Because the tuned
 * values are static, the most recent call to any of these methods decides what every reader sees.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tuner : MonoBehaviour
{
	/// <summary>
	/// Describes one floor of a level. Entries in the table set only the fields that differ from
	/// the defaults below, so an entry such as { FloorType = 3 } keeps ifRandom true,
	/// specialIfRandom true and all three floats at 0.
	/// </summary>
	public class floorData
	{
		/// <summary>
		/// Every entry built in Awake sets FloorType explicitly, so the table never relies on this
		/// default of 2.
		/// </summary>
		public int FloorType = 2;

		/// <summary>
		/// In the table, each entry that sets this to false also sets place, and the entries that
		/// leave it true never set place, so place stays 0 on them.
		/// </summary>
		public bool ifRandom = true;

		/// <summary>
		/// Set to false on only four entries, all of FloorType 8, and each of those also sets
		/// specialPlace, mirroring how ifRandom pairs with place.
		/// </summary>
		public bool specialIfRandom = true;

		/// <summary>
		/// The fixed values used in the table lie between -90 and 90, for example the ±25 steps of
		/// the sweeping levels and the ±80 and ±90 alternations.
		/// </summary>
		public float place;

		/// <summary>
		/// Only FloorType 8 entries set this, always to 1; on every other entry it stays 0.
		/// </summary>
		public float nextFloor;

		/// <summary>
		/// Stays 0 except on the four entries that clear specialIfRandom, where it takes 0, -25, 75
		/// or -50.
		/// </summary>
		public float specialPlace;
	}

	/// <summary>
	/// Settings for one level plus its ordered floor list; the position of a levelData in LevelList
	/// is its level number.
	/// </summary>
	public class levelData
	{
		/// <summary>
		/// No level in the table overrides this, so CupSpeed sets PlayerCupTime to 1.5 for every
		/// level, not the 2 that PlayerCupTime starts with.
		/// </summary>
		public float BasicSpeed = 1.5f;

		/// <summary>
		/// Left at 1 by every level, so CupSize starts each cup from a base width of 1 before any
		/// extra width is added.
		/// </summary>
		public float CupSize = 1f;

		/// <summary>
		/// Also left at its default on every level, so CupSpeed sets PlayerCupFastTime to 1 instead
		/// of its starting 1.2.
		/// </summary>
		public float FastCupSpeed = 1f;

		/// <summary>
		/// Set on six levels, at indices 3, 6, 9, 14, 19 and 24; every other level keeps the empty
		/// string.
		/// </summary>
		public string specialName = string.Empty;

		/// <summary>
		/// Floors are kept in the order they are added. Every level in the table starts with a
		/// FloorType 0 floor and ends with a FloorType 1 floor, both fixed at place 0.
		/// </summary>
		public List<floorData> FloorList = new List<floorData>();
	}

	/// <summary>
	/// Set in Awake; if more than one Tuner runs Awake, the last one wins and earlier references
	/// keep pointing at their own LevelList.
	/// </summary>
	public static Tuner instance;

	public static bool Tuned;

	/// <summary>
	/// levelData carries no Serializable attribute, so Unity does not serialize this list; it
	/// starts empty and Awake is the only code here that fills it, giving indices 0 to 29. Indexing
	/// past 29 throws ArgumentOutOfRangeException.
	/// </summary>
	public List<levelData> LevelList = new List<levelData>();

	/// <summary>
	/// The three ball forces are static constants shared by every Tuner and readable without an
	/// instance; nothing in this class changes them.
	/// </summary>
	public static float basicBallForce = 46f;

	public static float highBallForce = 58f;

	public static float narrowBallForce = 44f;

	/// <summary>
	/// The starting 2 equals the base that CupSpeedInfinity subtracts from, so a score of 0 there
	/// leaves this value unchanged. CupSpeed and CupSpeedInfinity both overwrite it.
	/// </summary>
	public static float PlayerCupTime = 2f;

	/// <summary>
	/// Starts at 1.2, the same base CupSpeedInfinity uses for the fast time; overwritten by the
	/// same two methods.
	/// </summary>
	public static float PlayerCupFastTime = 1.2f;

	/// <summary>
	/// Written by CupSize from the current level's CupSize; the extra width from rubber banding is
	/// added on top when scaling, not stored here.
	/// </summary>
	public static float PlayerCupSize = 1f;

	/// <summary>
	/// Static timing, angle and count values kept beside the cup times; this class reads none of
	/// them from MovingCupTime down to infinityFloorCount.
	/// </summary>
	public static float MovingCupTime = 2.3f;

	public static float PunchTime = 0.05f;

	public static float tiltAngle = 15f;

	public static float delayTime = 0.5f;

	public static int flyFloor = 3;

	public static int comboNumber = 6;

	/// <summary>
	/// Chooses the column of the three rubberBanding arrays. CupSize skips the width calculation
	/// when it is 0, and any value above 3 or below 0 would throw IndexOutOfRangeException there.
	/// </summary>
	public static int rubberBandingType = 1;

	public static int infinityFloorCount = 16;

	/// <summary>
	/// One entry per rubberBandingType value 0 to 3, like the two arrays below; index 0 holds 0 to
	/// match the off setting.
	/// </summary>
	public static float[] rubberBandingExtraTimeMax = new float[4] { 0f, 1f, 1f, 1f };

	/// <summary>
	/// Largest extra width CupSize can add for each type; with type 1 a cup never grows beyond 1 +
	/// 0.3 = 1.3 in x.
	/// </summary>
	public static float[] rubberBandingExtraSizeMax = new float[4] { 0f, 0.3f, 0.3f, 0.3f };

	/// <summary>
	/// Attempt count at which the extra width reaches its maximum; for type 1 that is 10 attempts,
	/// for type 3 it is 50.
	/// </summary>
	public static float[] rubberBandingMaxTry = new float[4] { 0f, 10f, 20f, 50f };

	/// <summary>
	/// Builds all 30 levels by appending to LevelList in a fixed order. Unity calls Awake once per
	/// component before Start, which is why CupSpeed and CupSize can index the list afterwards.
	/// Calling Awake again by hand would append a second copy after index 29.
	/// </summary>
	private void Awake()
	{
		// Set before the table is filled, so code that reaches instance during this call already
		// finds the component but an incomplete LevelList.
		instance = this;
		// Level 0 holds only the start and end floors, with nothing between them.
		LevelList.Add(new levelData());
		// LevelList[LevelList.Count - 1] is always the level added most recently, so each floor
		// lands in the last LevelList.Add above it. Moving a LevelList.Add line moves every floor
		// after it into a different level and shifts all later level numbers.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 1 adds one random FloorType 2 floor between start and end; levels 0 to 3 each grow
		// by one floor, from 2 floors up to 5.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 2 has two random FloorType 2 floors, 4 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 3, the first named level. Each of the six named levels follows the same shape:
		// start, one floor of a new type fixed at place 0, two random floors of that type, then
		// the end.
		LevelList.Add(new levelData
		{
			specialName = "Narrow Glass"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// The new type here is 3; it is fixed at 0 before the random copies of it that follow.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 4 mixes types 2 and 3 in the order 2, 3, 3, 2, giving 6 floors.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 5 alternates types 3 and 2 over five random floors, 7 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 6, named; its new type is 4, again fixed at 0 and then repeated twice at random.
		LevelList.Add(new levelData
		{
			specialName = "Rushing Glass"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 7 mixes types 2, 3 and 4 over seven random floors, 9 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 8 uses the same three types over eight random floors, 10 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 9, named; its new type is 6.
		LevelList.Add(new levelData
		{
			specialName = "Jumpy Glass"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 10 mixes types 6, 2 and 3 over seven random floors, 9 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 11 has only fixed FloorType 2 floors between start and end, 13 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// The eleven places climb in steps of 25 from 25 to 75, fall through 0 to -75, and climb
		// back to -25, so the fixed floors swing from side to side.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 12 mixes types 2, 3, 4 and 6 over nine random floors, 11 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 13 uses the same four types over nine random floors, 11 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 14, named; its new type is 5.
		LevelList.Add(new levelData
		{
			specialName = "Sliding Glass"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 15 mixes types 2 to 6 over thirteen random floors, 15 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 16 mixes types 2, 3, 5 and 6 over twelve random floors, 14 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 17 begins with fixed floors and ends with random ones, 14 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// Seven FloorType 5 floors fixed from -75 to 75 in steps of 25, the mirror of the sweep on
		// level 11.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 75f
		});
		// Five random FloorType 6 floors follow the fixed sweep.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 18 has nine fixed FloorType 6 floors between start and end, 11 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// Places alternate between 80 and -80, beginning and ending on 80.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = -80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = -80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = -80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = -80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6,
			ifRandom = false,
			place = 80f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 19, named; its new type is 7.
		LevelList.Add(new levelData
		{
			specialName = "Leaning Glass"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 20 mixes types 2, 3, 4, 6 and 7 over eighteen random floors, 20 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 21 mixes types 2 to 7 over nineteen random floors, 21 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 22 has 24 floors, all fixed at place 0.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// Twenty-two FloorType 3 floors in a row, every one at place 0, so no floor here depends
		// on ifRandom.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 23 places five fixed FloorType 7 floors between random ones, 20 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		// The fixed places run -70, 50, -70, 50 and then 0.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = -70f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = -70f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 24, named; its new type is 8, the only type that later entries give nextFloor and
		// specialPlace values.
		LevelList.Add(new levelData
		{
			specialName = "Curtain"
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 25 has fifteen random floors, eight fixed ones and a fixed type 8 floor, 26 floors
		// in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		// First entry in the table with nextFloor set; like every such entry it is FloorType 8.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		// Eight FloorType 4 floors alternating between 90 and -90, the widest places in the table.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = 90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = -90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = 90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = -90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = 90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = -90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = 90f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4,
			ifRandom = false,
			place = -90f
		});
		// The only type 8 entry that fixes both place and specialPlace, both at 0, directly before
		// the end floor.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			ifRandom = false,
			place = 0f,
			specialIfRandom = false,
			specialPlace = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 26 has 24 random floors between start and end, 26 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		// Two FloorType 8 entries with nextFloor 1 appear here, each followed by a FloorType 5
		// floor.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 27 opens with a fixed sweep and later fixes two more floors at 0, 25 floors in
		// all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		// The same FloorType 5 sweep from -75 to 75 in steps of 25 as on level 17.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		// Two FloorType 5 floors both fixed at 0, between random floors.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 28 has 25 random floors between start and end, 27 floors in all.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		// The third FloorType 8 in a row, and the only one of the three with nextFloor set.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
		// Level 29, the last in the table, with 27 floors.
		LevelList.Add(new levelData());
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 0,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 4
		});
		// Each of the three type 8 entries here fixes specialPlace, and the floor right after it
		// is fixed at the same place: -25, then 75, then -50.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f,
			specialIfRandom = false,
			specialPlace = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 2,
			ifRandom = false,
			place = -25f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f,
			specialIfRandom = false,
			specialPlace = 75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 75f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8,
			nextFloor = 1f,
			specialIfRandom = false,
			specialPlace = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = -50f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 6
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 5
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 8
		});
		// Five floors fixed at 0, alternating types 3 and 7, lead into the end floor.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 7,
			ifRandom = false,
			place = 0f
		});
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 3,
			ifRandom = false,
			place = 0f
		});
		// This end floor closes level 29, so LevelList.Count is 30 once Awake returns.
		LevelList[LevelList.Count - 1].FloorList.Add(new floorData
		{
			FloorType = 1,
			ifRandom = false,
			place = 0f
		});
	}

	/// <summary>
	/// Copies the current level's two speeds into the static cup times. With the table above, every
	/// level gives 1.5 and 1. GameLevel must be between 0 and 29, or the List indexer throws.
	/// </summary>
	public void CupSpeed()
	{
		// GameLevel is read twice, once per line, so both values come from the same level only as
		// long as nothing changes it between the two reads.
		PlayerCupTime = LevelList[TechMgr.Datastore.GameDb.GameLevel].BasicSpeed;
		PlayerCupFastTime = LevelList[TechMgr.Datastore.GameDb.GameLevel].FastCupSpeed;
	}

	/// <summary>
	/// Sets the cup times from the score instead of the level table. The row of the three GameDb
	/// arrays is chosen by endlessABTestType2, so all three arrays need an entry at that index.
	/// </summary>
	public void CupSpeedInfinity()
	{
		// A limit of 0 sends any score of 0 or more to the else branch, so the division below
		// never runs with a zero divisor for such scores.
		if (GlassBallInfinity.gamePoint < TechMgr.Datastore.GameDb.SpeedupLevelLimit[TechMgr.Datastore.GameDb.endlessABTestType2])
		{
			// Below the limit the time falls linearly with score, from 2 toward 2 minus the row's
			// reduction. For example, a limit of 100, a reduction of 0.5 and a score of 40 give 2
			// − 0.5 × 0.4 = 1.8. At a score equal to the limit this yields the same value as the
			// else branch, so the curve has no jump at the switch. The float cast makes the ratio
			// a float division, so it grows by 1/limit per point.
			PlayerCupTime = 2f - TechMgr.Datastore.GameDb.SpeedupReduceLimit[TechMgr.Datastore.GameDb.endlessABTestType2] * ((float)GlassBallInfinity.gamePoint / TechMgr.Datastore.GameDb.SpeedupLevelLimit[TechMgr.Datastore.GameDb.endlessABTestType2]);
			// Same linear rule for the fast time, starting at 1.2 and using the fast-wheel
			// reduction with the same score ratio; for example, a reduction of 0.4 at 40 of 100
			// points gives 1.2 − 0.16 = 1.04.
			PlayerCupFastTime = 1.2f - TechMgr.Datastore.GameDb.SpeedupReduceFastWheelLimit[TechMgr.Datastore.GameDb.endlessABTestType2] * ((float)GlassBallInfinity.gamePoint / TechMgr.Datastore.GameDb.SpeedupLevelLimit[TechMgr.Datastore.GameDb.endlessABTestType2]);
		}
		else
		{
			// At or above the limit the times stay fixed at their lowest values; with a reduction
			// of 0.5 this is 1.5, however high the score climbs.
			PlayerCupTime = 2f - TechMgr.Datastore.GameDb.SpeedupReduceLimit[TechMgr.Datastore.GameDb.endlessABTestType2];
			// With a fast-wheel reduction of 0.4 the fast time stays at 0.8 from the limit on.
			PlayerCupFastTime = 1.2f - TechMgr.Datastore.GameDb.SpeedupReduceFastWheelLimit[TechMgr.Datastore.GameDb.endlessABTestType2];
		}
	}

	/// <summary>
	/// Resizes every cup for the current level and attempt count. Requires Awake to have run,
	/// GlassBall.instance to be set, and a PlayerCup component on each cup; a missing one makes
	/// GetComponent return null and the access after it throw.
	/// </summary>
	public void CupSize()
	{
		// Every level in the table has CupSize 1, so this sets the base width to 1.
		PlayerCupSize = LevelList[TechMgr.Datastore.GameDb.GameLevel].CupSize;
		// The extra width below does not depend on the cup, so each pass of the loop computes the
		// same value; the loop body runs only if CupList has cups.
		foreach (GameObject cup in GlassBall.instance.CupList)
		{
			// With rubberBandingType 0, GameScene.rubberBandingExtraSize keeps whatever value it
			// already holds and is still added to each cup's width.
			if (rubberBandingType != 0)
			{
				// Below the maximum try count the extra width grows in proportion to the attempt
				// number; from that count on it is capped.
				if (GameScene.attempNumber < rubberBandingMaxTry[rubberBandingType])
				{
					// With type 1 and 4 attempts: 0.3 × 4 / 10 = 0.12, so the cups get an x scale
					// of 1.12. Multiplying before dividing keeps the fraction, because the array
					// values are floats.
					GameScene.rubberBandingExtraSize = rubberBandingExtraSizeMax[rubberBandingType] * GameScene.attempNumber / rubberBandingMaxTry[rubberBandingType];
				}
				else
				{
					// At 10 or more attempts with type 1 this is 0.3, giving a width of 1.3.
					GameScene.rubberBandingExtraSize = rubberBandingExtraSizeMax[rubberBandingType];
				}
			}
			// Only the x axis is stretched; y and z stay at 1.
			cup.transform.localScale = new Vector3(PlayerCupSize + GameScene.rubberBandingExtraSize, 1f, 1f);
			// The first cup in CupList is skipped here, so its FloorData image is never
			// counter-scaled.
			if (cup != GlassBall.instance.CupList[0])
			{
				// GetComponentInParent searches the cup itself and then its ancestors. The image
				// gets the reciprocal of the cup's width, for example 1 / 1.12 ≈ 0.893, so a
				// transform nested under the cup keeps a combined x scale of 1. A width of 0 would
				// make this infinity.
				cup.transform.GetComponentInParent<FloorData>().CupImage.transform.localScale = new Vector3(1f / (PlayerCupSize + GameScene.rubberBandingExtraSize), 1f, 1f);
			}
			// Only cups flagged ifHigh have springs adjusted, and their Spring array needs at
			// least two entries.
			if (cup.transform.GetComponent<PlayerCup>().ifHigh)
			{
				// Both springs get the same reciprocal width as the cup image, so stretching the
				// cup leaves their combined x scale at 1 when they sit under the cup.
				cup.transform.GetComponent<PlayerCup>().Spring[0].transform.localScale = new Vector3(1f / (PlayerCupSize + GameScene.rubberBandingExtraSize), 1f, 1f);
				cup.transform.GetComponent<PlayerCup>().Spring[1].transform.localScale = new Vector3(1f / (PlayerCupSize + GameScene.rubberBandingExtraSize), 1f, 1f);
			}
		}
	}
}
