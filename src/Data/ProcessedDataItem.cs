namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// One level of a cross section's processed data. A value set on an item of a section's
    /// table first lets the section record the table for undo.
    /// </summary>
    public class ProcessedDataItem
    {
        private double level;
        private double flowArea;
        private double radius;
        private double width;
        private double addStorage;
        private double resistance;
        private double conveyance;

        /// <summary>The section whose ProcessedData holds this item, once it has handed it out.</summary>
        internal CrossSectionObject Owner { get; set; }

        public double Level
        {
            get { return level; }
            set { Changing(); level = value; }
        }

        public double FlowArea
        {
            get { return flowArea; }
            set { Changing(); flowArea = value; }
        }

        public double Radius
        {
            get { return radius; }
            set { Changing(); radius = value; }
        }

        public double Width
        {
            get { return width; }
            set { Changing(); width = value; }
        }

        public double AddStorage
        {
            get { return addStorage; }
            set { Changing(); addStorage = value; }
        }

        public double Resistance
        {
            get { return resistance; }
            set { Changing(); resistance = value; }
        }

        public double Conveyance
        {
            get { return conveyance; }
            set { Changing(); conveyance = value; }
        }

        internal ProcessedDataItem Copy()
        {
            return new ProcessedDataItem { level = level, flowArea = flowArea, radius = radius, width = width, addStorage = addStorage, resistance = resistance, conveyance = conveyance };
        }

        private void Changing()
        {
            if (Owner != null)
            {
                Owner.RecordProcessedData();
            }
        }
    }
}
