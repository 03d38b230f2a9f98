/*
 * Lists kinds of bore record change, each given a distinct power of two.
 */
namespace IXVOTEC.OIMS.Drawing
{
    internal enum EnumBoreUpdateType : int
    {
        Add = 1,
        Modify = 2,
        Delete = 4,
        NotUpdate = 8,
    }
}
