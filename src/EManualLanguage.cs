/// <summary>
/// Six manual language values, numbered 0 to 5 in declaration order.
/// </summary>
public enum EManualLanguage
{
  Englich,
  French,
  Portuguese,
  PortugueseBrazil,
  Russian,
  Chinese
}
