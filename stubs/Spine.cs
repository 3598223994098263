// Stand-in for the Spine runtime (Spine, Spine.Unity): a tiny own replacement that keeps animation tracks, queues and attachments; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string Name;

		public Animation(string name)
		{
			Name = name;
		}
	}

	public class TrackEntry
	{
		public Animation Animation;
		public float Delay;
	}

	public delegate void TrackEntryDelegate(TrackEntry entry);

	/// <summary>
	/// Tracks of animations: each track has a current entry and a queue of entries, each of which
	/// becomes current its delay in seconds after the entry before it started.
	/// </summary>
	public class AnimationState
	{
		class Track
		{
			public TrackEntry current;
			public float time; // seconds since current started
			public List<TrackEntry> queue = new List<TrackEntry>();
		}

		Dictionary<int, Track> tracks = new Dictionary<int, Track>();

		public event TrackEntryDelegate Start;

		Track GetTrack(int trackIndex)
		{
			Track track;
			if (!tracks.TryGetValue(trackIndex, out track))
			{
				track = new Track();
				tracks[trackIndex] = track;
			}
			return track;
		}

		void SetCurrent(Track track, TrackEntry entry)
		{
			track.current = entry;
			if (Start != null) Start(entry);
		}

		/// <summary>Replaces the track's animation and its queue; starts at once.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry { Animation = new Animation(animationName) };
			Track track = GetTrack(trackIndex);
			track.queue.Clear();
			track.time = 0f;
			SetCurrent(track, entry);
			return entry;
		}

		/// <summary>Queues an animation; on an empty track it starts at once.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), Delay = delay };
			Track track = GetTrack(trackIndex);
			if (track.current == null && track.queue.Count == 0)
			{
				track.time = 0f;
				SetCurrent(track, entry);
			}
			else
				track.queue.Add(entry);
			return entry;
		}

		/// <summary>Empties the track and drops its queue.</summary>
		public void ClearTrack(int trackIndex)
		{
			Track track = GetTrack(trackIndex);
			track.current = null;
			track.queue.Clear();
			track.time = 0f;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			Track track;
			return tracks.TryGetValue(trackIndex, out track) ? track.current : null;
		}

		/// <summary>Advances every track by delta seconds, starting queued entries whose delay has passed.</summary>
		public void Update(float delta)
		{
			foreach (Track track in new List<Track>(tracks.Values))
			{
				if (track.current == null) continue;
				track.time += delta;
				while (track.queue.Count > 0 && track.time >= track.queue[0].Delay)
				{
					TrackEntry next = track.queue[0];
					track.queue.RemoveAt(0);
					track.time -= next.Delay;
					SetCurrent(track, next);
				}
			}
		}
	}

	/// <summary>The attachment shown in each slot (null once cleared).</summary>
	public class Skeleton
	{
		public Dictionary<string, string> Attachments = new Dictionary<string, string>();

		public void SetAttachment(string slotName, string attachmentName)
		{
			Attachments[slotName] = attachmentName;
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public Spine.AnimationState state = new Spine.AnimationState();
		public Spine.Skeleton skeleton = new Spine.Skeleton();
		public float timeScale = 1f;

		public Spine.Skeleton Skeleton { get { return skeleton; } }

		/// <summary>Track 0's current animation, null once cleared.</summary>
		public string AnimationName
		{
			get
			{
				Spine.TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
		}

		void Update()
		{
			state.Update(Time.deltaTime * timeScale);
		}
	}
}
