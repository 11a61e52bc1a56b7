/*
 * A clickable switch that reads and writes its state through delegates supplied once to Init. It
 * shows the "on" or "off" object to match that state, refreshing whenever it is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	[Serializable]
	public class Toggle : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
	{
		private event Func<bool> _GetState;

		private event Action<bool> _SetState;

		public void Init(Func<bool> GetState, Action<bool> SetState)
		{
			// Later Init calls are ignored, so the first pair of delegates stays bound.
			if (!this._Initialized)
			{
				this._GetState = GetState;
				this._SetState = SetState;
				this._Initialized = true;
				this.RefreshView();
			}
		}

		public void RefreshView()
		{
			if (this._GetState != null)
			{
				this.UpdateView(this._GetState());
			}
		}

		private void OnEnable()
		{
			this.RefreshView();
		}

		private void UpdateView(bool state)
		{
			// Nothing is shown unless both objects are assigned.
			if (this.on && this.off)
			{
				this.on.SetActive(state);
				this.off.SetActive(!state);
			}
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (this._GetState != null && this._SetState != null)
			{
				// The new state is read from the getter rather than a cached value, so outside
				// changes are respected.
				bool state = !this._GetState();
				this._SetState(state);
				this.UpdateView(state);
			}
		}

		[SerializeField]
		public GameObject on;

		[SerializeField]
		public GameObject off;

		private bool _Initialized;
	}
}
