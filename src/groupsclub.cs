namespace CC1
{
    /// <summary>
    /// A group known only by its Id and Title.
    /// </summary>
    class groupsclub
    {
        private int id;
        private string title;

        public int Id { get => id; set => id = value; }
        public string Title { get => title; set => title = value; }
    }
}
