/*
 * Holds the game's fixed tuning values: prices, limits, reward tables, and per-pet and per-room
 * figures. Most tables are parallel arrays that share an index.
 */
using UnityEngine;

public class CONST
{
	public const string SECRET = "YOUR_SECRET_HERE";
	
	public const int YYY_PRICE = 1;
	
	public const int YYY_MIN = 180;
	public const int YYY_MAX = 300;
	public const int YYY_TIMES = 5;

	/// <summary>
	/// MEAN minus three SD gives 180 and MEAN plus three SD gives 300, which match YYY_MIN and
	/// YYY_MAX.
	/// </summary>
	public const int MEAN = 240; 
	public const int SD = 20; 

	public const int WX_TIMES = 5;
	public const int WX_LIFES = 1;

	public const int PYQ_TIMES = 1;
	public const int PYQ_LIFES = 3;

	/// <summary>
	/// These pay thresholds ascend, and GetPayLevel turns a pay amount into an index into them.
	/// </summary>
	public static int[] VIP_PAY = {0,1,3,6,12,24,48,96,168,288};
	
	public const int YQS_MAX = 10;
	public static int[]  YQS_SEEDS = { 5, 10, 15, 20, 25, 30, 40, 50, 75, 100 };

	/// <summary>
	/// Entry i of MRQD_TYPE pairs with entry i of MRQD_NUMBER, and both hold seven entries.
	/// </summary>
	public static ItemType[] MRQD_TYPE = { ItemType.seed, ItemType.seed, ItemType.life, ItemType.seed, ItemType.seed, ItemType.life, ItemType.seed};
	public static int[] MRQD_NUMBER = { 150, 200, 5, 300, 400, 10, 800};
	public static string[] ITEM_NAMES = { "金币", "生命", "炸弹", "甲虫炸弹", "彩虹炸弹", "勺子", "交换", "重新排列", "魔术手套", "星星" };
		
	/// <summary>
	/// SC_TYPE, SC_NUMBER and SC_COST each hold sixteen entries read by a shared index, so entry 0
	/// is seed, number 150, cost 1.
	/// </summary>
	public static ItemType[] SC_TYPE = { ItemType.seed,ItemType.seed, ItemType.seed, ItemType.seed, ItemType.seed, ItemType.seed, ItemType.seed,ItemType.seed,
		ItemType.life,
		ItemType.bombs, ItemType.ladybird, ItemType.rainbow,
		ItemType.spoon, ItemType.hand, ItemType.shaker, ItemType.finger};
	public static int[] SC_NUMBER = { 150,630,1980, 3450,8160,15340,27260,42880,
		5,
		5,5,5,
		10,10,10,10,};
	
	public static int[] SC_COST = { 1,6,18,30,68,118,188,268,
		250,
		250,400,750,
		500,500,500,1000};
	
	public static string[] LEADERBOARD_IDS = {"5","6","7","8"};
	public static string[] PET_NAMES = {"Pet1","Pet2","Pet3","Pet4"};
	public static string[] PET_NICKNAMES = {"牛小掰","猪古丽","涩会猫","辣得跳"};
	public static int[] PET_WEIGHT = {600,600,600,600};
	public static int[] PET_COST = {0,50,50,50};
	public static string[] PET_ICON  = {"Pet 1","Pet 2","Pet 3","Pet 4"};
	/// <summary>
	/// Each FEED_COST is half of its FEED_VALUE, for example 75 for 150.
	/// </summary>
	public static int[] FEED_VALUE = {150,500,2000,5000};
	public static int[] FEED_COST = {75,250,1000,2500};
	public static int[] MIN_WEIGHT = { 150, 500,2000,5000,600 };
	public static int[] MAX_WEIGHT = { 1000, 3000,8000,int.MaxValue,int.MaxValue};

	public const int DEFAULT_SEED = 200;
	public const int DEFAULT_LIFE = 5;
	public const string DATA = "data";
	public const string USER = "user";
	public const string ROOM = "room";
	public const int PLAYER_COUNT = 2;
	
	public const int F2F_LEVELS = 30;
	public const int B2B_LEVELS = 56;

	public const int F2F_LIMIT = 300;


	/// <summary>
	/// Each ROOM_WIN is ten times the ROOM_COST at the same index, such as 200 for 20.
	/// </summary>
	public static int[] ROOM_COST = { 5,10,30,50,20};
	public static int[] ROOM_WIN = { 50,100,300,500,200};
}
