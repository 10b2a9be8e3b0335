namespace GAME
{
    /// <summary>
    /// Packet ids of the game's own messages and commands, from TNet's UserPacket (128) up. Each
    /// member is named exactly like its class, since MsgSystem finds the class by the member's name.
    /// MsgSystem listens from CheckVersionMsg to 157, so CheckVersionMsg stays first and no member
    /// goes above 157. Both ends of a connection need the same numbering.
    /// </summary>
    public enum CustomPacketEnum
    {
        CheckVersionMsg = 128,
        LoginCmd = 129,
        LoginMsg = 130,
        LogoutCmd = 131,
        UpdateCmd = 132,
        UpdateMsg = 133,
        UpdatePetsMsg = 134,
        ShowTipMsg = 135,
        ShowDlgMsg = 136,
        JoinRoomCmd = 137,
        JoinRoomMsg = 138,
        LeaveRoomCmd = 139,
        ReadyCmd = 140,
        StartGameMsg = 141,
        SwitchTurnCmd = 142,
        SwitchTurnMsg = 143,
        SaveDataCmd = 144,
        GetDataCmd = 145,
        GetDataMsg = 146,
        EndGameCmd = 147,
        EndGameMsg = 148,
        GetRewardCmd = 149,
        GetRewardMsg = 150,
        GetOrderInfoCmd = 151,
        GetOrderInfoMsg = 152,
        FeedPetCmd = 153,
        RenamePetCmd = 154,
        LeaderboardCmd = 155,
        LeaderboardMsg = 156,
    }

    /// <summary>
    /// Values follow WeChat's sex field, so 0 is an unknown gender. Sent as Int16.
    /// </summary>
    public enum GenderEnum
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }

    /// <summary>
    /// Bit flags: Timeout is OR-ed onto Complete or Fail. Sent as Int16.
    /// </summary>
    [System.Flags]
    public enum EndGameEnum
    {
        Complete = 1,
        Fail = 2,
        Timeout = 4,
        Giveup = 8,
    }

    /// <summary>
    /// Component ids, equal to each component's ComponentId.
    /// </summary>
    public static class GameComponentEnum
    {
        public const int FightLevelButton = 46;
        public const int RoomLevelMask = 51;
        public const int MyHead = 50;
        public const int MenuSceneComponent = 25;
        public const int PlayerInfoPanel = 43;
        public const int VoiceButton = 24;
        public const int InviteButton = 52;
        public const int LoginButtonComponent = 34;
        public const int TargetJam = 58;
        public const int FightPet = 65;
        public const int FaceToFace = 18;
        public const int BackToBack = 23;
        public const int EndGameTip = 57;
        public const int BeginningCountdown = 55;
        public const int ProgressSync = 44;
        public const int MultipleComponent = 60;
        public const int TimeSync = 53;
    }
}
