using VALRORIO.Actions;

namespace VALRORIO.Configs
{
    /// <summary>
    /// One comparison between two values read from a bullet, such as "target hp percent smaller
    /// than 0.3".
    /// </summary>
    public class Condition
    {
        public enum Comparator
        {
            equal,
            notEqual,
            bigger,
            smaller,
            biggerEqual,
            smallerEqual,
        }

        private readonly ParamGetter left;
        private readonly ParamGetter right;
        private readonly Comparator comparator;

        public Condition(ParamGetter left, ParamGetter right, Comparator comparator)
        {
            this.left = left;
            this.right = right;
            this.comparator = comparator;
        }

        /// <summary>
        /// A side with no getter (an unknown getter name in the table) fails the test.
        /// </summary>
        public bool Test(Bullet bullet)
        {
            if (this.left == null || this.right == null)
            {
                return false;
            }
            double l = this.left.Get(bullet);
            double r = this.right.Get(bullet);
            switch (this.comparator)
            {
                case Comparator.equal:
                    return l == r;
                case Comparator.notEqual:
                    return l != r;
                case Comparator.bigger:
                    return l > r;
                case Comparator.smaller:
                    return l < r;
                case Comparator.biggerEqual:
                    return l >= r;
                case Comparator.smallerEqual:
                    return l <= r;
            }
            return false;
        }
    }
}
