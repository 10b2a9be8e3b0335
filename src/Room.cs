/*
 * Field names for shared room state, such as started, current player, seed, level, round, room
 * type, room level and ids.
 */
using UnityEngine;

public class ROOM
{
	public const string STARTED = "started";
	public const string DEAD_TIME = "dead_time";
	public const string CURRENT_PLAYER = "current_player";
	public const string SEED = "seed";
	public const string LEVEL = "level";
    public const string ROUND = "round";
    public const string ROOM_TYPE = "room_type";
    public const string ROOM_LEVEL = "room_level";
    public const string FIELD = "field";
    public const string IDS = "ids";
    
}
