/// <summary>
/// What a RowIndicator's link opens.
/// </summary>
public enum RowIndicatorType { Plant, Enemy }
