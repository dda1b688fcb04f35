// Stand-in for the generated meter proxy library: the library only constructs a MeterProxy and
// calls nothing on it.
namespace GeneratedLib.Valbeza.Meter
{
    public class MeterProxy
    {
    }
}
