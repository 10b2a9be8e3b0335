/*
 * Reacts to component property changes and pointer clicks. It shows or hides objects, hands layout
 * and image loading to the components, broadcasts named messages, and opens or closes scenes
 * through SwitchScene. SwitchScene gets an empty string in one position and a scene name in the
 * other: scenes to close go first, scenes to open go second.
 */
using UnityEngine;
using uFrame.Systems;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace GAME
{
    public partial class CommonSystem
    {
        protected override void CommonSystemVisibleComponentVisibleChanged(VisibleComponent data, VisibleComponent group, uFrame.ECS.PropertyChangedEvent<bool> value)
        {
            // Every object in the list takes the new value, so they all end up shown or all end up
            // hidden.
            foreach (var gameObject in group.objects)
            {
                gameObject.SetActive(value.CurrentValue);
            }
        }

        protected override void CommonSystemImageNumberNumberChanged(ImageNumber data, ImageNumber group, uFrame.ECS.PropertyChangedEvent<int> value)
        {
            group.DoLayout();
        }

        protected override void CommonSystemUrlImgUrlChanged(UrlImg data, UrlImg group, uFrame.ECS.PropertyChangedEvent<string> value)
        {
            group.LoadImage(value.CurrentValue);
        }

        protected override void CommonSystemNormalButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, NormalButton source)
        {
            Debug.Log(source.method);
            var target = this.transform.parent;
            // Sends the message named by the button's method field to this system's parent and all
            // its descendants, passing the button along. DontRequireReceiver keeps an unhandled
            // name from logging an error.
            target.BroadcastMessage(source.method, source, SendMessageOptions.DontRequireReceiver);
        }

        protected override void CommonSystemSceneLoaderCreated(SceneLoader data, SceneLoader group)
        {
            // Uses the same argument order as the scene button's open list: an empty string first,
            // then the scene name.
            this.SwitchScene("", data.sceneName);
        }

        protected override void SceneLoaderComponentDestroyed(SceneLoader data, SceneLoader group)
        {
            this.SwitchScene(data.sceneName, "");
        }

        protected override void CommonSystemSwitchSceneButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, SwitchSceneButton source)
        {
            // Closing runs before opening, so a scene named in both lists is closed and then
            // opened again.
            foreach (var sceneName in source.closeScenes)
            {
                this.SwitchScene(sceneName, "");
            }
            foreach (var sceneName in source.openScenes)
            {
                this.SwitchScene("", sceneName);
            }
        }
        protected override void CommonSystemSwitchObjectButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, SwitchObjectButton source)
        {
            // Hiding runs first, so an object listed in both arrays ends up active.
            foreach (var gameObject in source.hideObjects)
	        {
                gameObject.SetActive(false);
            }
            foreach (var gameObject in source.showObjects)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
