/*
 * Supplies stone colors from 1 to Settings.NumColor using a shared static Random. initRand must
 * run before either generator, because fRand is created only there. createFirstSet builds the
 * opening colors and prevents them from all being one color. createNextSet first takes colors that
 * do not appear in the given recent colors, then fills any remaining slot randomly.
 */
using System;


namespace PojeClient
{
    class NextGenerator
    {
    public static Random fRand;

        public static void initRand()
        {
        fRand = new Random();
        }

        public static int[] createFirstSet(int numberOfStones)
        {
            int[] firstSet = new int[numberOfStones];
            bool isAllColorsAreSame = true;
            for (int i = 0; i < numberOfStones; i++)
            {
                firstSet[i] = fRand.Next(Settings.NumColor) + 1;
                if (firstSet[i] != firstSet[0])
                    isAllColorsAreSame = false;
            }
            //縛り：全部同じ色になっていないか？
            if (isAllColorsAreSame)
            {
                int whichOneIsNotFirstColor = fRand.Next(numberOfStones);
                // One random slot is moved to the next color, wrapping around. With NumColor 4,
                // all 3s gives one 4 and all 4s gives one 1; with NumColor 1 the stone stays the
                // same.
                firstSet[whichOneIsNotFirstColor] = firstSet[0] % Settings.NumColor + 1;
            }

            return firstSet;
        }

        public static int[] createNextSet(int[] lastColors)
        {
            int[] result = new int[2];
            int count = 0;

            for (int color = 1; color <= Settings.NumColor; color++)
            {
                // isNotUsed becomes true when the color does appear in lastColors, and only colors
                // that never appear are taken.
                bool isNotUsed = false;
                for (int i = 0; i < lastColors.Length; i++)
                {
                    if (lastColors[i] == color)
                    {
                        isNotUsed = true;
                    }
                }
                if (!isNotUsed)
                {
                    result[count] = color;
                    count++;
                }
            }
            // Slots left when fewer than two colors were absent are random. For example, with
            // NumColor 4 and lastColors {1,2,3,1,2,3}, the result is {4, random}.
            for (int i = count; i < 2; i++)
            {
                result[i] = fRand.Next(Settings.NumColor) + 1;
            }
            return result;
        }
    }

}
