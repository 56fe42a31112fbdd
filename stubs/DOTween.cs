// A small replacement for DOTween (namespace DG.Tweening), with only the members the game's scripts
// call. Tweens advance with the engine stand-in's frames: a delay waits first, the start value is
// read when the tween starts, the ease shapes the way to the end value, OnComplete runs once at the
// end. A Sequence plays what is appended one after another.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		OutQuad,
		OutExpo,
		OutCubic,
		InBack
	}

	public class Tween
	{
		internal Component target;
		internal bool killed;
		private float _duration;
		private float _delay;
		private float _elapsed;
		private Ease _ease = Ease.OutQuad;
		private Func<Action<float>> _begin;
		private Action<float> _apply;
		private Action _onComplete;

		internal Tween()
		{
		}

		/// <summary>
		/// A tween of a Vector3 value; end gives the end value from the start value.
		/// </summary>
		internal Tween(Component target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
		{
			this.target = target;
			_duration = duration;
			_begin = () => {
				Vector3 from = get();
				Vector3 to = end(from);
				return k => set(from + (to - from) * k);
			};
			DOTween.playing.Add(this);
		}

		public Tween SetEase(Ease ease)
		{
			_ease = ease;
			return this;
		}

		public Tween SetDelay(float delay)
		{
			_delay = delay;
			return this;
		}

		public Tween OnComplete(Action action)
		{
			_onComplete = action;
			return this;
		}

		/// <summary>
		/// Moves the tween on by dt seconds; true once it has ended.
		/// </summary>
		internal virtual bool Step(float dt)
		{
			_elapsed += dt;
			if (_elapsed < _delay)
				return false;
			if (_apply == null)
				_apply = _begin();
			float t = _duration <= 0.0f ? 1.0f : Math.Min(1.0f, (_elapsed - _delay) / _duration);
			_apply(Evaluate(_ease, t));
			if (t < 1.0f)
				return false;
			if (_onComplete != null)
				_onComplete();
			return true;
		}

		private static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutExpo:
					return t < 1.0f ? 1.0f - (float)Math.Pow(2.0, -10.0 * t) : 1.0f;
				case Ease.OutCubic:
					return 1.0f - (1.0f - t) * (1.0f - t) * (1.0f - t);
				case Ease.InBack:
					return t * t * (2.70158f * t - 1.70158f);
				default:
					return 1.0f - (1.0f - t) * (1.0f - t);
			}
		}
	}

	public class Sequence : Tween
	{
		private readonly Queue<Tween> _tweens = new Queue<Tween>();

		/// <summary>
		/// The tween plays after those appended before it, and no longer on its own.
		/// </summary>
		public Sequence Append(Tween tween)
		{
			DOTween.playing.Remove(tween);
			_tweens.Enqueue(tween);
			return this;
		}

		internal override bool Step(float dt)
		{
			if (0 < _tweens.Count && _tweens.Peek().Step(dt))
				_tweens.Dequeue();
			return _tweens.Count == 0;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> playing = new List<Tween>();

		public static Sequence Sequence()
		{
			Sequence sequence = new Sequence();
			playing.Add(sequence);
			return sequence;
		}

		internal static void Update(float dt)
		{
			foreach (Tween tween in playing.ToArray())
			{
				if (tween.killed || tween.Step(dt))
					playing.Remove(tween);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return new Tween(target, () => target.anchoredPosition, v => target.anchoredPosition = v, from => new Vector3(endValue, from.y, 0.0f), duration);
		}

		public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return new Tween(target, () => target.anchoredPosition, v => target.anchoredPosition = v, from => new Vector3(from.x, endValue, 0.0f), duration);
		}

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tween(target, () => target.localPosition, v => target.localPosition = v, from => endValue, duration);
		}

		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tween(target, () => target.localPosition, v => target.localPosition = v, from => new Vector3(from.x, endValue, from.z), duration);
		}

		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return new Tween(target, () => target.localEulerAngles, v => target.localEulerAngles = v, from => endValue, duration);
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tween(target, () => target.localScale, v => target.localScale = v, from => endValue, duration);
		}

		public static Tween DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>
		/// Stops the target's tweens where they are, without completing them.
		/// </summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			List<Tween> tweens = DOTween.playing.FindAll(tween => tween.target == target);
			tweens.ForEach(tween => tween.killed = true);
			return tweens.Count;
		}
	}
}
