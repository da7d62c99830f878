/*
 * Holds a girl's stats as plain auto-properties, with a copy constructor that duplicates another
 * status property by property.
 */
using System;

namespace Valdezo.Data
{
	public class GirlStatus
	{
		public GirlStatus()
		{
		}

		/// <summary>
		/// Copies every property from status; a null status gives the same all-default object as
		/// the parameterless constructor. ObtainDatetime_ and the enums are value types, and UId_
		/// shares an immutable string, so changing either object later does not affect the other.
		/// </summary>
		public GirlStatus(GirlStatus status)
		{
			if (status == null)
			{
				return;
			}

			this.Id_ = status.Id_;
			this.UId_ = status.UId_;
			this.Attribute_ = status.Attribute_;
			this.Level_ = status.Level_;
			this.MaxLevel_ = status.MaxLevel_;
			this.Exp_ = status.Exp_;
			this.MaxExp_ = status.MaxExp_;
			this.Rarity_ = status.Rarity_;
			this.AbilityType_ = status.AbilityType_;
			this.AbilityLevel_ = status.AbilityLevel_;
			this.Love_ = status.Love_;
			this.EvolutionCount_ = status.EvolutionCount_;
			this.Performance_ = status.Performance_;
			this.Hp_ = status.Hp_;
			this.ObtainDatetime_ = status.ObtainDatetime_;
			this.IsNew_ = status.IsNew_;
			this.IsProtected_ = status.IsProtected_;
			this.IsUnit_ = status.IsUnit_;

			return;
		}

		#region Accessor
		public int Id_{
			get; set;
		}

		public string UId_{
			get; set;
		}

		public Valdezo.Utility.ValdezoAttribute Attribute_{
			get; set;
		}

		public int Level_{
			get; set;
		}

		public int MaxLevel_{
			get; set;
		}

		public int Exp_{
			get; set;
		}

		public int MaxExp_{
			get; set;
		}

		public Valdezo.Utility.Rarity Rarity_{
			get; set;
		}

		public AbilityType AbilityType_{
			get; set;
		}

		public int AbilityLevel_{
			get; set;
		}

		public int Love_{
			get; set;
		}

		public int EvolutionCount_{
			get; set;
		}

		public int Performance_{
			get; set;
		}

		public int Hp_{
			get; set;
		}

		public DateTime ObtainDatetime_{
			get; set;
		}

		public bool IsNew_{
			get; set;
		}

		public bool IsProtected_{
			get; set;
		}

		public bool IsUnit_{
			get; set;
		}

		/// <summary>
		/// The numeric values are explicit, starting at None = 0, which is also the default of
		/// AbilityType_.
		/// </summary>
		public enum AbilityType {
			None = 0,
			Healing = 1,
			ScoreUp = 2,
			JudgementUp = 3
		}
		#endregion
	}
}
