/*
 * A visualization whose input, output, click and block handlers all do nothing.
 */
namespace Gameplay.Upgrades.GeneratorVisualization
{
    public class SoftGeneratorVisualization : GeneratorVisualization
    {
        public override void OnMouseDown()
        {
        }

		public override void Block()
		{
		}

		public override void Unblock()
		{
		}

		public override void InputAction(int input = 1)
		{
		}

		public override void OutputAction(int output = 1)
		{
		}
	}

}
