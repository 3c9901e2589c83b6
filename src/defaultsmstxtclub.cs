namespace CC1
{
    /// <summary>
    /// A ready-made SMS text that an agent can pick by its Caption.
    /// </summary>
    class defaultsmstxtclub
    {
        private int id;
        private string caption;
        private string text;

        public int Id { get => id; set => id = value; }
        public string Caption { get => caption; set => caption = value; }
        public string Text { get => text; set => text = value; }
    }
}
