using RecipeDatabaseClient.Models;

namespace BrileRia.Messages {
  /// <summary>
  /// Holds the message types about server activity; receivers register for the nested types, not
  /// for this class.
  /// </summary>
  public class RestClientMessage {
    /// <summary>
    /// Gets or sets, if the network is busy (e.g. for downloading a recipe detail).
    /// </summary>
    public class NetworkActivity {
      /// <summary>
      /// True while a network request runs, false once it ends.
      /// </summary>
      public bool Active { set; get; }
    }

    /// <summary>
    /// Gets or sets, if the language has changed.
    /// </summary>
    public class Language {
      public string Value { set; get; }
    }

    /// <summary>
    /// Used for the RecipePreview - ViewModel. It is used as a header to display a head block about the recipe.
    /// </summary>
    public class RecipeDownload {
      /// <summary>
      /// Used for the RecipePreview - Header. Only overview about a recipe, no steps or substeps are included here.
      /// </summary>
      public Recipe Recipe { set; get; }

      /// <summary>
      /// Used for the RecipePreview. All details about a recipe are included, including steps and substeps.
      /// </summary>
      public RecipeDetail RecipeDetail { set; get; }

      /// <summary>
      /// Used for the RecipePreview. True: currently a recipe is download and the head or detail are not ready yet.
      /// </summary>
      public bool IsLoading  { set; get; }

      /// <summary>
      /// How far the download is.
      /// </summary>
      public DownloadType Type { set; get; }

      /// <summary>
      /// The stages of a download.
      /// </summary>
      public enum DownloadType { Start, Finish }
    }
  }
}
