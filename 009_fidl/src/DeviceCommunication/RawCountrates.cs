/*
 * Immutable holder of one reading: two long values and two coil counts, set at construction.
 */
namespace DeviceCommunication
{
  public class RawCountrates
  {
    public RawCountrates(long x, long y, int coil1, int coil2)
    {
      X = x;
      Y = y;
      Coil1 = coil1;
      Coil2 = coil2;
    }

    public long X { get; }

    public long Y { get; }

    public int Coil1 { get; }

    public int Coil2 { get; }
  }
}
