/*
 * Maps an ActType to a new instance of the matching act class. None, and any type without a case,
 * give null, so callers must check the result before configuring it.
 */
using UnityEngine;

namespace evleren.TLAS
{
	public class ActFactory
	{
		public static ActBase CreateAct(ActType eType)
		{
			switch(eType)
			{
				case ActType.None:
				{
					return null;
				}
				case ActType.BaseSeq:
				{
					return new ActSequenceBase();
				}		
				case ActType.ObjectAnimMove:
				{
					return new ActRunObjectAnim_Move();
				}
				case ActType.Test:
				{
					return new ActTest();
				}
				case ActType.Test2:
				{
					return new ActTest2();
				}
				case ActType.PlayAnimator:
				{
					return new ActPlayAnimator();
				}
				case ActType.PlaySequence:
				{
					return new ActPlaySequence();
				}
			}
			return null;
		}
	}
}
