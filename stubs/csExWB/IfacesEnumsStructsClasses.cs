// Stand-in for the enums of the csExWB web browser control library (IfacesEnumsStructsClasses).
namespace IfacesEnumsStructsClasses
{
    public enum TextSizeWB
    {
        Smallest,
        Smaller,
        Medium,
        Larger,
        Largest
    }

    public enum DOCHOSTUIDBLCLK
    {
        DEFAULT
    }
}
