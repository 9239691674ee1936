/*
 * Achievement list row that adds nothing to the behavior of CreditTaskItemBase.
 */
using UnityEngine.UI;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    public class CreditAchieveItemBase : CreditTaskItemBase
    {
    }
}
