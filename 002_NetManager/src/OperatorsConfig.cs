/*
 * Fixes the operator region at compile time, with China selected.
 */
using UnityEngine;

public class OperatorsConfig
{
    public enum Operators
    {
        China = 0,
        SoutheastAsia
    }
    public const Operators GameOperators = Operators.China;
}
