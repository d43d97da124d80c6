/*
 * Holds one visibility flag and raises ForeignSourceVisibilityChanged only when Visible is set to
 * a value different from the current one.
 */
namespace TorlaNor.Core
{
    public class ForeignSourceVisibilityController: IForeignSourceVisibilityController
    {
        private OnForeignSourceVisibilityUpdated onFsvUpdated_;

        public event OnForeignSourceVisibilityUpdated ForeignSourceVisibilityChanged;

        private bool visible_;

        public bool Visible
        {
            get { return visible_; }
            set
            {
                // The flag starts as false, so setting false before any true raises nothing.
                if (visible_ == value)
                {
                    return;
                }

                visible_ = value;
                if (ForeignSourceVisibilityChanged != null)
                {
                    ForeignSourceVisibilityChanged();
                }
            }
        }
    }
}
