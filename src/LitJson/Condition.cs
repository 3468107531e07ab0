/*
 * Internal LitJson context states, numbered from 0 for InArray to 4 for Value.
 */
namespace LitJson {

    internal enum Condition {
      InArray        = 0,
      InObject       = 1,
      NotAProperty   = 2,
      Property       = 3,
      Value          = 4
    }
}
