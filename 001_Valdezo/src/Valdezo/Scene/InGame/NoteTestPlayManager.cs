/*
 * Test play keeps the chart's base arrival time, so NoteAdjustSecond_ is zero, and it uses the
 * base pool sizes.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    public class NoteTestPlayManager : NoteManagerBase
    {
		protected override float GetNoteArrivalSecondByNoteSpeed()
		{
            return GetBaseArrivalSecond();
		}

        protected override float CalculateNoteInstancePoolRate()
        {
            return 1f;
        }
    }
}
