using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene: the engine state is static.</summary>
public abstract class SceneTest {
	protected SceneTest () {
		Engine.Reset ();
	}
}
