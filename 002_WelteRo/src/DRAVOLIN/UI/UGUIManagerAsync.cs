/*
 * Adds nothing to UGUIManager and behaves exactly like the base class.
 */
using UnityEngine;

namespace DRAVOLIN.UI
{
    public class UGUIManagerAsync : UGUIManager
    {
    }
}
