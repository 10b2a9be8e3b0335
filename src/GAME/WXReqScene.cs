/*
 * Share-target scenes with fixed values 0 to 2: chat session, timeline, favorites.
 */
using UnityEngine;

namespace GAME
{
    public enum WXReqScene
    {
        WXSceneSession = 0,    /**< 聊天界面    */
        WXSceneTimeline = 1,   /**< 朋友圈      */
        WXSceneFavorite = 2,   /**< 收藏        */
    }
}
