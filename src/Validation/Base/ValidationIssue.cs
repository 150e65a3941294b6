namespace TELVEVIO.CCW.MSP.Validation.Base
{
    /// <summary>
    /// An issue found by a validation
    /// </summary>
    public class ValidationIssue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationIssue" /> class.
        /// </summary>
        /// <param name="title">The title</param>
        /// <param name="description">What is wrong</param>
        /// <param name="solution">What to do about it</param>
        /// <param name="level">The level</param>
        public ValidationIssue(string title, string description, string solution, ValidationIssueLevel level)
        {
            Title = title;
            Description = description;
            Solution = solution;
            Level = level;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the description of what is wrong.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        public string Solution { get; private set; }

        /// <summary>
        /// Gets the level.
        /// </summary>
        public ValidationIssueLevel Level { get; private set; }
    }
}
