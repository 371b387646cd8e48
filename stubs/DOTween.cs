// Stand-in for DOTween (DG.Tweening): each DO* call starts a tween that the engine stand-in's loop moves
// from the current value to the end value over its duration, eased; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { OutQuad, InOutSine, OutBounce }

	public enum RotateMode { Fast, LocalAxisAdd }

	public class Tweener
	{
		internal static List<Tweener> all = new List<Tweener>();
		UnityEngine.Object target;
		float duration, elapsed;
		Action<float> apply;
		Ease ease;

		internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) {
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			all.Add(this);
		}

		public Tweener SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		internal static void UpdateAll(float dt) {
			foreach (Tweener t in all.ToArray()) {
				t.elapsed += dt;
				float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
				if (t.target != null) {
					t.apply(t.Eased(k));
				}
				if (k >= 1 || t.target == null) {
					all.Remove(t);
				}
			}
		}

		float Eased(float k) {
			if (ease == Ease.InOutSine) {
				return (1 - (float)Math.Cos(Math.PI * k)) / 2;
			}
			if (ease == Ease.OutBounce) {
				float[] step = k < 1 / 2.75f ? new[] { 0f, 0 } : k < 2 / 2.75f ? new[] { 1.5f, 0.75f } : k < 2.5f / 2.75f ? new[] { 2.25f, 0.9375f } : new[] { 2.625f, 0.984375f };
				k -= step[0] / 2.75f;
				return 7.5625f * k * k + step[1];
			}
			return k * (2 - k);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 end, float duration) {
			Vector3 a = t.position;
			return new Tweener(t, duration, e => t.position = Vector3.Lerp(a, end, e));
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration) {
			Vector3 a = t.localScale;
			return new Tweener(t, duration, e => t.localScale = Vector3.Lerp(a, end, e));
		}

		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode) {
			Quaternion a = t.localRotation;
			Vector3 b = t.eulerAngles;
			return new Tweener(t, duration, e => {
				if (mode == RotateMode.LocalAxisAdd) {
					t.localRotation = a * Quaternion.Euler(end * e);
				} else {
					// Each Euler angle is lerped on its own, so going from 350 to 10 degrees
					// swings back through 180. DOTween's Fast mode takes the shortest way, 20
					// degrees.
					t.eulerAngles = Vector3.Lerp(b, end, e);
				}
			});
		}

		public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 end, float duration) {
			Vector3 a = t.anchoredPosition3D;
			return new Tweener(t, duration, e => t.anchoredPosition3D = Vector3.Lerp(a, end, e));
		}

		public static Tweener DOSizeDelta(this RectTransform t, Vector2 end, float duration) {
			Vector2 a = t.sizeDelta;
			return new Tweener(t, duration, e => t.sizeDelta = new Vector2(Mathf.Lerp(a.x, end.x, e), Mathf.Lerp(a.y, end.y, e)));
		}

		public static Tweener DOFade(this Material m, float end, float duration) {
			float a = m.color.a;
			return new Tweener(m, duration, e => m.color.a = Mathf.Lerp(a, end, e));
		}

		public static Tweener DOFade(this Graphic g, float end, float duration) {
			float a = g.color.a;
			return new Tweener(g, duration, e => g.color.a = Mathf.Lerp(a, end, e));
		}

		public static Tweener DOOrthoSize(this Camera c, float end, float duration) {
			float a = c.orthographicSize;
			return new Tweener(c, duration, e => c.orthographicSize = Mathf.Lerp(a, end, e));
		}
	}
}
