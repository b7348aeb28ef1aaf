/// <summary>
/// A parameterless event, such as a row's favourite button being pressed.
/// </summary>
public delegate void GameEventHandler ();
