/*
 * Shows a remote image in a UI Image. LoadImage takes a URL and serves it from a static sprite
 * cache shared by every instance, or else downloads the texture in a coroutine, wraps it in a
 * sprite and caches it by URL. The url field is only stored and observed; loading uses the URL
 * passed to LoadImage.
 */
using System;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MessagingSystem;
using uFrame.IOC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

namespace GAME
{
	[ComponentId(15), uFrameIdentifier("5006d189-83b8-4fa7-8f45-4d64d863c089")]
	public class UrlImg : EcsComponent
	{
        /// <summary>
        /// Keyed by the exact URL string and never cleared here, so each downloaded sprite stays
        /// referenced while the class is loaded.
        /// </summary>
        static Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();
		[SerializeField]
		private Image _image;
		private Subject<PropertyChangedEvent<Image>> _imageObservable;
		private PropertyChangedEvent<Image> _imageEvent;

		[SerializeField]
		private String _url;
		private Subject<PropertyChangedEvent<String>> _urlObservable;
		private PropertyChangedEvent<String> _urlEvent;

		public override int ComponentId
		{
			get
			{
				return 15;
			}
		}
		
		public IObservable<PropertyChangedEvent<Image>> imageObservable
		{
			get { return _imageObservable ?? (_imageObservable = new Subject<PropertyChangedEvent<Image>>());}
		}
		public IObservable<PropertyChangedEvent<String>> urlObservable
		{
			get { return _urlObservable ?? (_urlObservable = new Subject<PropertyChangedEvent<String>>());}
		}
		public Image image
		{ 
			get { return _image; }
			set { Setimage(value); }
		}
		
		public String url
		{ 
			get { return _url; }
			set { Seturl(value); }
		}
		
		public virtual void Setimage(Image value)
		{
			SetProperty(ref this._image, value, ref _imageEvent, _imageObservable);
		}
		
		public virtual void Seturl(String value)
		{
			SetProperty(ref this._url, value, ref _urlEvent, _urlObservable);
		}		
		#region Load Image
        public void LoadImage(string url)
        {
            Sprite sprite=null;
            // A null or empty URL leaves the current sprite and color untouched.
            if (!string.IsNullOrEmpty(url))
            {
                if (cache.TryGetValue(url, out sprite))
                {
                    image.sprite = sprite;
                    image.color = Color.white;
                    return;
                }
                // The cache is not checked again when the download finishes, so a later download
                // of the same URL replaces its entry.
                StartCoroutine(LoadCoroutine(url));
            }
        }
        IEnumerator LoadCoroutine(string uri)
        {
            // using var disposes the request when the coroutine ends, on either branch.
            using var request = UnityWebRequestTexture.GetTexture(uri);
            yield return request.SendWebRequest();
            if (request.isDone && string.IsNullOrEmpty(request.error))
            {
                var tex2d = DownloadHandlerTexture.GetContent(request);
                // The sprite covers the whole texture, and Vector2.zero puts its pivot at the
                // bottom-left corner.
                image.sprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), Vector2.zero);
                image.color = Color.white;

                cache[uri] = image.sprite;
            }
            else
            {
                image.sprite = null;
                // A clear color hides the Image after a failed request rather than showing an
                // empty white box.
                image.color = Color.clear;
            }
        }
		#endregion
	}
}
