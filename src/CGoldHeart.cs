/*
 * Gold heart whose open flag marks it as shown on its tree.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGoldHeart : CMold
{
    public bool mIsOpen;
}
