namespace Obrilia.Mandel.Serialize {
  /// <summary>
  /// Groups serialisation failures by cause so callers can report file-format problems by kind.
  /// </summary>
  public enum SerialisationExceptionCategory { IllegalFileType, NotImplementedYet, MissingData, XMLError, InvalidData, InvalidRawDataForm }
}
