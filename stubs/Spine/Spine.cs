// Stand-in for the Spine runtime: SkeletonAnimation plays named placeholder clips and fires their End event.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour {
	static readonly List<string> looping = new List<string> { "Wait", "Walk", "Lie", "Dead" };

	/// <summary>
	/// How long a clip that does not loop plays before its End event.
	/// </summary>
	public float clipLength = 0.5f;
	public string animationName;
	Spine.AnimationState stateR;
	Spine.Skeleton skeletonR;
	float played;
	bool ended;

	public Spine.AnimationState state { get { return stateR ?? (stateR = new Spine.AnimationState()); } }
	public Spine.Skeleton skeleton { get { return skeletonR ?? (skeletonR = new Spine.Skeleton()); } }

	/// <summary>
	/// A new name starts that clip; the name already playing changes nothing.
	/// </summary>
	public string AnimationName {
		get { return animationName; }
		set {
			if(value == animationName) return;
			animationName = value;
			played = 0;
			ended = false;
		}
	}

	void Update() {
		if(ended || animationName == null || looping.Contains(animationName)) return;
		played += Time.deltaTime;
		if(played < clipLength - 0.0001f) return;
		ended = true;
		state.Fire(0, "End");
	}
}

namespace Spine {
	public class AnimationState {
		public delegate void EventHandler(AnimationState state, int trackIndex, Spine.Event e);

		public event EventHandler Event;

		internal void Fire(int trackIndex, string name) {
			if(Event != null) Event(this, trackIndex, new Spine.Event(new EventData(name)));
		}
	}

	public class EventData {
		public string Name;

		public EventData(string name) { Name = name; }
	}

	public class Event {
		public EventData Data;

		public Event(EventData data) { Data = data; }
	}

	public class Skeleton {
		public string skin;

		public void SetSkin(string skinName) { skin = skinName; }
	}
}

namespace Spine.Unity {
}
