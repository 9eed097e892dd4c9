/*
 * Button roles; NotDefined is zero, so Previous is 1 and Next 2.
 */
using UnityEngine;

public enum ButtonTypes
{
    NotDefined = 0,
    Previous,
    Next
}
