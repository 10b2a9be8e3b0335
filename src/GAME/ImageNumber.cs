/*
 * Displays an integer as a row of digit images, taking each digit's sprite from an array indexed
 * by digit value. Setting number or showZero goes through SetProperty with a change subject that
 * is created on demand. The serialized image and sprite arrays are exposed as reactive
 * collections, built on first access, which DoLayout reads.
 */
using System;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MessagingSystem;
using uFrame.IOC;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;
using UnityEngine.UI;

namespace GAME
{
	[ComponentId(27), uFrameIdentifier("1e4116a1-64f5-4b53-b015-bfdbb2ebed8c")]
	public class ImageNumber : EcsComponent
	{
		[SerializeField]
		private Int32 _number;
		private Subject<PropertyChangedEvent<Int32>> _numberObservable;
		private PropertyChangedEvent<Int32> _numberEvent;

		[SerializeField]
		private Boolean _showZero;
		private Subject<PropertyChangedEvent<Boolean>> _showZeroObservable;
		private PropertyChangedEvent<Boolean> _showZeroEvent;

		[SerializeField]
		private Image[] _images;
		private ReactiveCollection<Image> _imagesReactive;

		[SerializeField]
		private Sprite[] _sprites;
		private ReactiveCollection<Sprite> _spritesReactive;

		public override int ComponentId
		{
			get
			{
				return 27;
			}
		}
		
		public IObservable<PropertyChangedEvent<Int32>> numberObservable
		{
			// The subject exists only once something reads this property. Before that, Setnumber
			// passes a null subject to SetProperty.
			get { return _numberObservable ?? (_numberObservable = new Subject<PropertyChangedEvent<Int32>>());}
		}
		public IObservable<PropertyChangedEvent<Boolean>> showZeroObservable
		{
			get { return _showZeroObservable ?? (_showZeroObservable = new Subject<PropertyChangedEvent<Boolean>>());}
		}
		public Int32 number
		{ 
			get { return _number; }
			set { Setnumber(value); }
		}
		
		public Boolean showZero
		{ 
			get { return _showZero; }
			set { SetshowZero(value); }
		}
		
		public virtual void Setnumber(Int32 value)
		{
			SetProperty(ref this._number, value, ref _numberEvent, _numberObservable);
		}
		
		public virtual void SetshowZero(Boolean value)
		{
			SetProperty(ref this._showZero, value, ref _showZeroEvent, _showZeroObservable);
		}
		
		public ReactiveCollection<Image> images
		{
			get
			{
				if (_imagesReactive == null)
				{
					// A null serialized array gives an empty collection, so DoLayout's loops do
					// nothing.
					_imagesReactive = new ReactiveCollection<Image>(_images ?? new Image[0]);
				}
				return _imagesReactive;
			}
		}

		public ReactiveCollection<Sprite> sprites
		{
			get
			{
				if (_spritesReactive == null)
				{
					_spritesReactive = new ReactiveCollection<Sprite>(_sprites ?? new Sprite[0]);
				}
				return _spritesReactive;
			}
		}

		[ContextMenu("DoLayout")]
		public void DoLayout()
		{
			// Every image is cleared and hidden first, so digits left from a longer earlier number
			// don't linger. Zero with showZero off leaves them all hidden.
			foreach (var image in this.images)
			{
				image.sprite = null;
				image.gameObject.SetActive(false);
			}

			if (this.number == 0 && !this.showZero)
				return;

			var chs = this.number.ToString().ToCharArray();

			var size = Math.Min(chs.Length, this.images.Count);
			for (int i = 0; i < size; i++)
			{
				this.images[i].gameObject.SetActive(true);
				// Subtracting '0' from the character gives the digit value, so sprites must be
				// ordered 0 to 9. For 305, images 0, 1 and 2 get sprites 3, 0 and 5. With fewer
				// images than digits, only the leading digits are shown.
				this.images[i].sprite = this.sprites[chs[i] - '0'];
			}
		}
	}
}
