/*
 * Keeps a shared list of the two HTML line-break tag spellings.
 */
namespace BrileRia.Extensions {
  using System.Collections.Generic;

  public static class StringExtension {
    private static readonly List<string> _newLineTags = new List<string> { "<br>", "<br/>" };
  }
}
