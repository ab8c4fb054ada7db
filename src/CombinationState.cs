/*
 * Two string labels for a combination's state, concealed or melded.
 */
namespace TheThreeDragons {
	public static class CombinationState {
		public static string Concealed = "Concealed";
		public static string Melded = "Melded";
	}
}
