/*
 * Builds the five ring menu items from a layer's behaviours. Each item gets a fixed label and
 * hit-test section chosen by its type. The items are then grouped into a set whose constructor
 * order is position, solo/mute, level, automation, play/pause.
 */
namespace TorlaNor
{
    public class RingMenuItemFactory: IRingMenuItemFactory
    {
        public IRingMenuItemSet CreateItemSet(IRingMenuLayerBehaviour layerBehaviour)
        {
            // Screen placement fixes each type: top is position, right is solo/mute, bottom is
            // level, left is automation and the center is play/pause.
            var topMenuItem = CreateItem(layerBehaviour.TopMenuItemBehaviour, RingMenuItemType.Position);
            var rightMenuItem = CreateItem(layerBehaviour.RightMenuItemBehaviour, RingMenuItemType.SoloMute);
            var bottomMenuItem = CreateItem(layerBehaviour.BottomMenuItemBehaviour, RingMenuItemType.Level);
            var leftMenuItem = CreateItem(layerBehaviour.LeftMenuItemBehaviour, RingMenuItemType.Automation);
            var centerMenuItem = CreateItem(layerBehaviour.CenterMenuItemBehaviour, RingMenuItemType.PlayPause);

            return new RingMenuItemSet(
                topMenuItem,
                rightMenuItem,
                bottomMenuItem,
                leftMenuItem,
                centerMenuItem
            );
        }

        public IRingMenuItem CreateItem(IRingMenuItemBehaviour itemController, RingMenuItemType itemType)
        {
            switch (itemType)
            {
                // The four ring items differ only in the first section argument (0, 90, 180 and
                // 270). They share the remaining values 90, 0.1 and 1.
                case RingMenuItemType.Position:
                {
                    var item = new RingMenuItem(itemController, "POSITION");
                    item.SetAngularSection(new AngularSection(0, 90, 0.1f, 1));

                    return item;
                }
                case RingMenuItemType.SoloMute:
                {
                    var item = new RingMenuItem(itemController, "SOLO/MUTE");
                    item.SetAngularSection(new AngularSection(90, 90, 0.1f, 1));
                
                    return item;
                }
                case RingMenuItemType.Level:
                {
                    var item = new RingMenuItem(itemController, "LEVEL");
                    item.SetAngularSection(new AngularSection(180, 90, 0.1f, 1));
                
                    return item;
                }
                case RingMenuItemType.Automation:
                {
                    var item = new RingMenuItem(itemController, "AUTOMATION");
                    item.SetAngularSection(new AngularSection(270, 90, 0.1f, 1));

                    return item;
                }
                // The center item uses 0, 360, 0 and 0.1, so its last value equals the third value
                // that the ring items use.
                case RingMenuItemType.PlayPause:
                {
                    var item = new RingMenuItem(itemController, "PLAY");
                    item.SetAngularSection(new AngularSection(0, 360, 0, 0.1f));

                    return item;
                }
            }

            // Reached only for a value outside the five handled cases, and callers then receive
            // null.
            return null;
        }
    }
}
