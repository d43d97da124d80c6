/*
 * Latches a flag once any evaluated input is strictly above the threshold, and the flag stays set
 * until Reset.
 */
namespace TorlaNor
{
	public class Threshold: IThreshold
	{
		public bool Exceeded { get; private set; }
		
		public Threshold(float threshold)
		{
			threshold_ = threshold;
		}

		public void Evaluate(float input)
		{
			if ((input > threshold_))
			{
				Exceeded = true;
			}
		}
		
		public void Reset()
		{
			Exceeded = false;
		}

		private readonly float threshold_;
	}
}
