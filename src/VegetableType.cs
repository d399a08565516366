/// <summary>
/// Implicit values 0 to 4. Reordering changes what stored numbers mean.
/// </summary>
public enum VegetableType
{
  Bulb,
  Grain,
  Fruit,
  Plant,
  Squash
}
