/// <summary>
/// The main screens that GUIManager.Show switches between.
/// </summary>
public enum ScreenType { Start, Plants, Plant, Enemies, Enemy, About }
