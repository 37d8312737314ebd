/*
 * Static string helpers: a null-or-empty test, and Remove, which keeps only the text before index,
 * so ("abcdef", 2) gives "ab".
 */
using System.Collections.Generic;

public class StringHelper {

  public static bool IsNullOrEmpty(string value){
    return (value == null || value == string.Empty);
  }

  public static string Remove(string value, int index){
    return value.Remove(index, value.Length - index);
  }

}
