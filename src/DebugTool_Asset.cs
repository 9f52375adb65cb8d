/*
 * An asset-cache debug window: one button clears Unity's cache and another toggles a list of cache
 * statistics.
 */
using UnityEngine;

public class DebugTool_Asset : DebugTool
{
	bool m_flgInfo;

	void OnGUI()
	{
		Window("Asset", OnWindow);
	}

	void OnWindow(int windowID)
	{
		if (Button("Clean Cache")) {
			Caching.CleanCache();
		}
		if (Button("Info")) {
			m_flgInfo = !m_flgInfo;
			// Called after toggling because the set of labels drawn below changes.
			ResizeWindow();
		}

		if (m_flgInfo) {
			Label("Caching ready:"+Caching.ready.ToString());
			Label("Caching Enabled:"+Caching.enabled.ToString());
			Label("Caching expirationDelay:"+Caching.expirationDelay.ToString());
			Label("Caching maximumAvailableDiskSpace:"+Caching.maximumAvailableDiskSpace.ToString());
			Label("Caching spaceFree:"+Caching.spaceFree.ToString());
			Label("Caching spaceOccupied:"+Caching.spaceOccupied.ToString());
		}

		DragWindow();
	}
}
