/*
 * Splits a single CSV line into field strings by moving a character cursor along the line.
 * TokenizeLine builds a fresh instance for each call because the _done flag that stops the loop is
 * never reset. Tokenize calls GetNextToken until a token reader reaches the end of the line and
 * sets _done. Each reader consumes the comma that ends its field, so the next call starts at the
 * following field.
 */
using System;
using System.Collections.Generic;

namespace CSVParser
{
    class CsvTokenizer
    {
        private int _currentIndex;
        private readonly string _line;
        private bool _done;

        private CsvTokenizer(string line)
        {
            _line = line;
        }

        public static IList<string> TokenizeLine(string line)
        {
            return new CsvTokenizer(line).Tokenize();
        }

        private IList<string> Tokenize()
        {
            List<string> tokens = new List<string>();
            this._currentIndex = 0;

            while (!_done)
            {
                tokens.Add(GetNextToken());
            }
            return tokens;
        }

        private char GetNextChar()
        {
            return _line[_currentIndex++];
        }

        private char PeekNextChar()
        {
            return _line[_currentIndex];
        }

        private bool HasMoreChars()
        {
            return _currentIndex < _line.Length;
        }

        /// <summary>
        /// No characters left means the line ended just after a comma, or was empty, so one more
        /// empty field is returned. For example, "a," gives ["a", ""] and "" gives [""].
        /// </summary>
        private string GetNextToken()
        {
            if (!HasMoreChars())
            {
                _done = true;
                return String.Empty;
            }
            char nextChar = GetNextChar();
            if (nextChar == ',')
            {
                return String.Empty;
            }
            if (nextChar == '\"')
            {
                return GetQuotedToken();
            }

            return GetUnquotedToken(nextChar);
        }


        private string GetUnquotedToken(char start)
        {
            string value = start.ToString();
            while (HasMoreChars())
            {
                char c = GetNextChar();
                // A quote inside an unquoted field is rejected, so foo "bar" throws instead of
                // yielding a quoted value.
                if (c == ',') return value;
                if (c == '"')
                {
                    throw new InvalidOperationException("Fields with quotes must be escaped");
                }
                value += c;
            }
            _done = true;
            return value;
        }

        private string GetQuotedToken()
        {
            string value = String.Empty;
            bool foundClosingQuote = false;
            while (HasMoreChars())
            {
                char c = GetNextChar();
                if (c == '\"')
                {
                    // Two quotes in a row inside a quoted field stand for one literal quote, so
                    // "b,""d" yields b,"d.
                    if (HasMoreChars() && PeekNextChar() == '\"')
                    {
                        GetNextChar();
                        value += '\"';
                        continue;
                    }
                    foundClosingQuote = true;
                    break;
                }
                value += c;
            }
            if (!foundClosingQuote)
            {
                throw new InvalidOperationException("Unterminated Quoted value");
            }
            // After the closing quote, only whitespace may come before the comma or the end of the
            // line, so "foo" bar throws.
            while (HasMoreChars())
            {
                char c = GetNextChar();
                if (char.IsWhiteSpace(c)) continue;
                if (c == ',')
                {
                    return value;
                }
                throw new InvalidOperationException("No text allowed between quoted value and comma.");
            }
            _done = true;
            return value;
        }
    }
}
