/*
 * NUnit tests for CsvTokenizer.TokenizeLine. They cover empty input, plain and quoted fields,
 * preserved whitespace, commas and doubled quotes inside quotes, malformed quoting, and runs of
 * empty fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace CSVParser
{
    [TestFixture]
    public class CsvTokenizerTests
    {
        [Test]
        public void TokenizesEmptyLine()
        {
            // An empty line still yields one empty field, because the first GetNextToken call
            // returns an empty string when it sets the done flag.
            IList<string> tokens = CsvTokenizer.TokenizeLine("");
            Assert.NotNull(tokens);
            Assert.That(tokens.Count, Is.EqualTo(1));
            Assert.That(tokens[0], Is.EqualTo(""));
        }

        [Test]
        public void TokenizesSimpleFields()
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine("a,b,c");
            Assert.That(tokens.Count, Is.EqualTo(3));

            Assert.That(tokens[1], Is.EqualTo("b"));
        }

        [Test]
        public void PreservesWhiteSpace()
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine("a, b  ,c");
            Assert.That(tokens.Count, Is.EqualTo(3));

            Assert.That(tokens[1], Is.EqualTo(" b  "));
        }


        [Test]
        public void QuotedValues()
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine("a,\"b\",\"c\"");
            Assert.That(tokens.Count, Is.EqualTo(3));

            Assert.That(tokens[1], Is.EqualTo("b"));
        }

        [Test]
        public void CommasInQuotes()
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine("a,\"b,d\",c");

            Assert.That(tokens[1], Is.EqualTo("b,d"));
        }

        [Test]
        public void QuotesInQuotes()
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine("a,\"b,\"\"d\",c");

            Assert.That(tokens[1], Is.EqualTo("b,\"d"));
        }

        [Test]
        public void InvalidQuoteStructures()
        {
            // The three cases reach the three throws in turn: text after a closing quote, a quote
            // inside an unquoted field, and a quoted field with no closing quote.
            Assert.Throws<InvalidOperationException>(() => CsvTokenizer.TokenizeLine("\"foo\" bar"));
            Assert.Throws<InvalidOperationException>(() => CsvTokenizer.TokenizeLine("foo \"bar\""));
            Assert.Throws<InvalidOperationException>(() => CsvTokenizer.TokenizeLine("\"unclosed"));
        }

        [Test]
        public void EmptyTokens()
        {
            // Four commas give five fields. Each comma ends an empty field, and the call after the
            // last comma finds no characters and adds a final empty one.
            var result = CsvTokenizer.TokenizeLine(",,,,");
            Assert.That(result.Count, Is.EqualTo(5));
            Assert.That(result.All(x => x == string.Empty));
        }
    }
}
