// Stand-in for GoKit, the tween library, not GoKit itself: written from the calls in fade, gameText and
// playerInput. A tween moves on with the frames while waitForCompletion is waited on, the way the game
// uses it, and ends exactly on its end values.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType {
	Linear,
	SineOut,
	QuartOut
}

public class GoSpline {
	readonly List<Vector3> nodes;

	public GoSpline(List<Vector3> nodes) {
		this.nodes = nodes;
	}

	// Straight lines between the nodes, t from 0 to 1 over the whole path.
	public Vector3 getPoint(float t) {
		if (t >= 1)
			return nodes[nodes.Count - 1];
		float at = MathF.Max(0, t) * (nodes.Count - 1);
		int i = (int)at;
		return Vector3.Lerp(nodes[i], nodes[i + 1], at - i);
	}
}

public class GoTweenConfig {
	// Each property, given the target, reads its start value and returns the setter for a progress.
	internal readonly List<Func<Transform, Action<float>>> properties = new List<Func<Transform, Action<float>>>();
	internal GoEaseType easeType = GoEaseType.Linear;

	public GoTweenConfig positionPath(GoSpline path) {
		properties.Add(target => p => target.position = path.getPoint(p));
		return this;
	}

	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false) {
		properties.Add(target => {
			Vector3 from = target.eulerAngles;
			Vector3 to = isRelative ? from + endValue : endValue;
			return p => target.eulerAngles = Vector3.Lerp(from, to, p);
		});
		return this;
	}

	public GoTweenConfig materialColor(Color endValue, string colorName = "_Color") {
		properties.Add(target => {
			Material m = target.GetComponent<Renderer>().material;
			Color from = m.GetColor(colorName);
			return p => m.SetColor(colorName, Color.Lerp(from, endValue, p));
		});
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) {
		this.easeType = easeType;
		return this;
	}
}

public class GoTween {
	readonly Transform target;
	readonly float duration;
	readonly GoTweenConfig config;

	internal GoTween(Transform target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		this.config = config;
	}

	public IEnumerator waitForCompletion() {
		List<Action<float>> setters = config.properties.ConvertAll(p => p(target));
		for (float elapsed = 0; ; elapsed += Time.deltaTime) {
			float done = MathF.Min(1, elapsed / duration);
			foreach (Action<float> set in setters)
				set(done >= 1 ? 1 : Ease(done));
			if (done >= 1)
				yield break;
			yield return null;
		}
	}

	float Ease(float t) {
		if (config.easeType == GoEaseType.SineOut)
			return MathF.Sin(t * MathF.PI / 2);
		if (config.easeType == GoEaseType.QuartOut)
			return 1 - MathF.Pow(1 - t, 4);
		return t;
	}
}

public static class Go {
	public static GoTween to(Transform target, float duration, GoTweenConfig config) {
		return new GoTween(target, duration, config);
	}
}
