/*
 * Pairs a display label with an optional action that defaults to null.
 */
using System;

namespace Valdezo.Utility
{
	public struct CellDataObject
	{
		public string Label_;
		public System.Action Action_;

		public CellDataObject(string label, System.Action action = null)
		{
			Label_ = label;
			Action_ = action;
		}
	}
}
