/*
 * Three check states a tree node can hold: all, none or partial.
 */
namespace FenteTec.Bill
{
    //树节点的勾选状态
    public enum ECheckedState
    {
        eAllChecked,
        eNoneChecked,
        ePartialChecked
    }
}
