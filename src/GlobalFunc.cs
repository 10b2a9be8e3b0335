	/// <summary>
	/// Converts a pay amount to a level index and a room level to a display name.
	/// </summary>
	public static class GlobalFunc
	{
		/// <summary>
		/// Stops at the first threshold above pay, so pay 5 gives 2 because 5 &lt; 6, and pay of
		/// 288 or more gives 9.
		/// </summary>
		public static int GetPayLevel(int pay){
			int n = 0;
            for(;n<CONST.VIP_PAY.Length-1;n++){
                if(pay<CONST.VIP_PAY[n+1]){
                    break;
                }
            }
            return n;
		}

        public static string GetLevelName(RoomLevel level){
            switch(level){
                case RoomLevel.Light:
                    return "轻量级";
                case RoomLevel.Middle:
                    return "中量级";
                case RoomLevel.Heavy:
                    return "重量级";
                case RoomLevel.Super:
                    return "超重量级";
                case RoomLevel.Friend:
                    return "好友";
                default: return "";
            }
        }
	}
