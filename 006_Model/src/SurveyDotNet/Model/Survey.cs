namespace SurveyDotNet.Model {
    /// <summary>
    /// Hold survey data
    /// </summary>
    public class Survey {
        /// <summary>
        /// Question to ask user. IE: "What is your favorite planet"
        /// </summary>
        public string Question { get; set; }

        /// <summary>
        /// Id of survey. IE: "planet-001"
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// List of possible answers.
        /// IE: new[] {"Earth", "Jupiter", "Mars"}
        /// </summary>
        public string[] Answers { get; set; }

        /// <summary>
        /// Which answer the user selected (if any)
        /// </summary>
        public string Selected { get; set; }
    }
}
