namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a selection checker.
    /// This means it evaluates incoming values
    /// From the OSC network continuously and cache 
    /// values from the network for later access. This is 
    /// needed in contrast to the use of conditional assignments.
    /// For example: it is common that the assignment has to be 
    /// postponed (i.e because initialization ( or creation ) of something 
    /// has not been finished). In this case it becomes necessary to cache 
    /// the value that should be assigned to a certain entity. This entity 
    /// can only be a single entity or a list of entities.
    /// </summary>
    public interface ISelectionChecker{
        /// <summary>
        /// Null until a value is available.
        /// </summary>
        int? Selection { get;}

        void Add(int item);

        void Clear();
    }
}
