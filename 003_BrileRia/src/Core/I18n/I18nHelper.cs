/*
 * Hands out one shared instance, created on the first read of Instance; the private constructor
 * blocks any other.
 */
namespace BrileRia.I18n {
  using BrileRia.Services;

  public sealed class I18nHelper {
    private static I18nHelper _instance;

    public string Language { private set; get; }

    private readonly IRestService _restService;

    private I18nHelper() {
    }

    public static I18nHelper Instance {
      get {
        if (_instance == null) {
          _instance = new I18nHelper();
        }

        return _instance;
      }
    }
  }
}
