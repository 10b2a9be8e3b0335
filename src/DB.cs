/*
 * Defines the short string keys under which user fields are stored and read. The entries YYY
 * through DAILY use the digit keys "1" to "6".
 */
using UnityEngine;

public class DB
{
	public const string NICKNAME = "n";
	public const string HEADURL = "h";
	public const string GENDER = "g";
	public const string PAY = "p";
	public const string SEED = "s";
	public const string LIFE = "l";
	public const string CURRENT_LEVEL = "cl";
	public const string NEXT_LIFE_TIME = "nlt";
	public const string INVENTORYS = "is";
	public const string SCORES = "ss";
	public const string FIGHT_PET = "fp";
	public const string YYY = "1";
	public const string YQS = "2";
	public const string WX = "3";
	public const string PYQ = "4";
	public const string MRQD = "5";
	public const string DAILY = "6";
}
