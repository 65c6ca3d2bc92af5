/*
 * A centred numeric-keyboard Entry that attaches a decimal or a whole-number validation behavior
 * depending on EntryType.
 */
using Dradavex.MyBoardGameCollection.Behaviors;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class NumericEntry : Entry
	{
		public enum EntryTypes { Decimal, Number }
		private EntryTypes _entryTypes;
		public EntryTypes EntryType
		{
			get => _entryTypes;
			set
			{
				_entryTypes = value;
				LoadBehaviour();
			}
		}

		public NumericEntry()
		{
			HorizontalTextAlignment = TextAlignment.Center;
			Keyboard = Keyboard.Numeric;
		}

		/// <summary>
		/// Clearing first keeps exactly one validator attached. It runs only when EntryType is
		/// assigned, so an entry whose type is never set carries no validator.
		/// </summary>
		private void LoadBehaviour()
		{
			Behaviors.Clear();
			switch (EntryType)
			{
				case EntryTypes.Decimal:
					Behaviors.Add(new DecimalValidationBehavior());
					break;
				case EntryTypes.Number:
					Behaviors.Add(new NumberValidationBehavior());
					break;
			}
		}
	}
}
