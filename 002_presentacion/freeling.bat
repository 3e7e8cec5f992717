#!/bin/sh
# On this machine FreeLing's analyzer is the stand-in in stubs/freeling: it tags the words of
# texto_a_etiquetar.txt into texto_etiquetado.mrf, both in this folder.
cd "$(dirname "$0")" && node ../stubs/freeling/freeling.mjs < texto_a_etiquetar.txt > texto_etiquetado.mrf
