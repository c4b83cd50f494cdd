using System.IO;
using EndlessRunner;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RecordTests
{
	[Fact]
	public void FirstLaunchWritesDefaultsAndASecondStartKeepsTheBestDistance()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		EngineHost.Reset();
		EngineHost.SetPrefsFile(prefs);
		new GameObject("UserRecord").AddComponent<UserRecord>();

		Assert.Equal(0, UserRecord.GetCarLock(0));
		for (int i = 1; i < 9; i++) Assert.Equal(1, UserRecord.GetCarLock(i));
		Assert.Equal(0.3f, UserRecord.GetMusic());
		Assert.Equal(0, UserRecord.GetSound());
		Assert.Equal(1, UserRecord.GetControl());
		UserRecord.SetDistance(420);
		UserRecord.SetDistance(100);

		EngineHost.Reset();
		EngineHost.SetPrefsFile(prefs);
		new GameObject("UserRecord").AddComponent<UserRecord>();
		Assert.Equal(420, UserRecord.GetDistance());
		File.Delete(prefs);
	}
}
