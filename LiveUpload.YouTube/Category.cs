/*
 * Holds one category's term and display label, as built by YouTubeApi.GetCategories; ToString
 * returns the label.
 */
namespace LiveUpload.YouTube {
  internal class Category {

    string term;
    string label;

    public Category(string term, string label) {
      this.term = term;
      this.label = label;
    }

    public string Term {
      get { return term; }
    }

    public string Label {
      get { return label; }
    }

    public override string ToString() {
      return label;
    }
  }
}
