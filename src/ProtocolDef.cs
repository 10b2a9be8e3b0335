/// <summary>
/// Protocol enums for item kinds, reward actions, room types and room levels; item, reward and room
/// type values start at 1.
/// </summary>
public enum ItemType
{
	seed = 1,
	life = 2,
	bombs = 3,
	ladybird = 4,
	rainbow = 5,
	spoon = 6,
	hand = 7,
	shaker = 8,
	finger = 9,
	star = 10,
	pet1 = 11,
	pet2 = 12,
	pet3 = 13,
	pet4 = 14
}

public enum RewardType
{
	QueryYYY = 1,
	DoYYY = 2,
	PayYYY = 3,
	GetYYY = 4,
	QueryYQS = 5,
	GetYQS = 6,
	GetWX = 7,
	GetPYQ = 8,
	QueryMRQD = 9,
	GetMRQD = 10,
	GetSC = 11,
	GetDaily = 12,
	GetPet = 13,
	GetVIP = 14
}

public enum RoomType
{
    BackToBack = 1,   
    FaceToFace = 2,   
}
/// <summary>
/// Levels start at 0, unlike the other enums here, running light through friend.
/// </summary>
public enum RoomLevel
{
	Light = 0,		//轻戳
	Middle = 1,		//中戳
	Heavy = 2,		//重戳
	Super = 3,		//超级
	Friend = 4,	//友谊
}
