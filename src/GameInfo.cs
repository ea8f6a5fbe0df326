/*
 * Keeps the current stage index in shared static state; GetCurrentTheme always returns 0.
 */
namespace LinePuzzle.Common
{
	public static class GameInfo
	{
		private static int currentStage;

		// Nothing chooses another theme yet.
		public static int GetCurrentTheme()
		{
			return 0;
		}

		public static int GetCurrentStage()
		{
			return currentStage;
		}

		public static void SetCurrentStage(int stage)
		{
			currentStage = stage;
		}
	}
}
