// Stand-in for the RAIN AI library (RAIN.Action, RAIN.Core, RAIN.Navigation, RAIN.Navigation.Graph):
// actions, the AI with its kinematic, motor, navigator and working memory, and navigation graphs
// that are areas on x and z. RAIN's behaviour tree is the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using RAIN.Navigation;
using RAIN.Navigation.Graph;
using UnityEngine;

namespace RAIN.Action
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RAINActionAttribute : Attribute { }

	public class RAINAction
	{
		public enum ActionResult { SUCCESS, RUNNING, FAILURE }
		public virtual void Start(Core.AI ai) { }
		public virtual ActionResult Execute(Core.AI ai) => ActionResult.SUCCESS;
		public virtual void Stop(Core.AI ai) { }
	}
}

namespace RAIN.Core
{
	public class AI
	{
		public readonly Kinematic Kinematic = new Kinematic();
		public readonly Motor Motor = new Motor();
		public Navigator Navigator = new BasicNavigator();
		public readonly WorkingMemory WorkingMemory = new WorkingMemory();
	}

	public class Kinematic
	{
		public Vector3 Position;
	}

	public class Motor
	{
		public float StepUpHeight;
	}

	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new Dictionary<string, object>();
		public void SetItem<T>(string name, T value) => items[name] = value;
		public T GetItem<T>(string name) => items.TryGetValue(name, out object value) ? (T)value : default(T);
	}
}

namespace RAIN.Navigation
{
	public class Navigator { }

	public class BasicNavigator : Navigator
	{
		public string[] GraphTags = new string[0];
	}

	public class NavigationManager
	{
		public enum GraphType { Unified }
		public static readonly NavigationManager Instance = new NavigationManager();
		public readonly List<RAINNavigationGraph> Graphs = new List<RAINNavigationGraph>();

		// The graphs that hold both points.
		public List<RAINNavigationGraph> GraphsForPoints(Vector3 startPoint, Vector3 endPoint, float stepUp, GraphType type, string[] tags) =>
			Graphs.Where(g => g.Contains(startPoint) && g.Contains(endPoint)).ToList();
	}
}

namespace RAIN.Navigation.Graph
{
	public class RAINNavigationGraph
	{
		public float minX, minZ, maxX, maxZ;
		public bool Contains(Vector3 p) => p.x >= minX && p.x <= maxX && p.z >= minZ && p.z <= maxZ;
	}
}
