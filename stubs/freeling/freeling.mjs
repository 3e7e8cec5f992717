// Stand-in for FreeLing's analyzer, which no registry serves here. Reads the words of each line
// (separated by spaces) from standard input and writes, a line a word, "form lemma tag probability"
// with the tag in FreeLing's EAGLES tag set; es-compromise does the tagging and gives the lemma.
// "al" and "del" come out as two lines each (a / de, then el), as FreeLing splits them.
import nlp from 'es-compromise'
import { readFileSync } from 'fs'

const puntuacion = { ',': 'Fc', '.': 'Fp', '?': 'Fit', '¿': 'Fia', '!': 'Fat', '¡': 'Faa', ':': 'Fd', ';': 'Fx', '"': 'Fe', '-': 'Fg' }

function etiqueta(termino) {
  const es = (tag) => termino.tags.includes(tag)
  if (es('Pronoun')) return 'PP000000'
  if (es('QuestionWord')) return 'PT000000'
  if (es('ProperNoun')) return 'NP00000'
  if (es('Noun')) return 'NC' + (es('FemaleNoun') ? 'F' : es('MaleNoun') ? 'M' : 'C') + (es('Plural') ? 'P' : 'S') + '000'
  if (es('Verb')) return (es('Copula') ? 'VS' : 'VM') + (es('Infinitive') ? 'N' : es('Gerund') ? 'G' : es('Perfecto') ? 'P' : 'I') + '0000'
  if (es('Adjective')) return 'AQ0000'
  if (es('Negative')) return 'RN'
  if (es('Adverb')) return 'RG'
  if (es('Determiner')) return 'DA0000'
  if (es('Preposition')) return 'SP'
  if (es('Conjunction')) return 'CC'
  if (es('Expression')) return 'I'
  if (es('Value')) return 'Z'
  return 'NCCS000'
}

function terminos(texto) {
  const doc = nlp(texto)
  doc.compute('root')
  return doc.json().flatMap((frase) => frase.terms).filter((termino) => termino.text.length > 0)
}

const salida = []
for (const linea of readFileSync(0, 'utf8').replace(/^\uFEFF/, '').split(/\r?\n/)) {
  const palabras = linea.split(' ').filter((palabra) => palabra.length > 0)
  const contexto = terminos(palabras.join(' '))
  let siguiente = 0
  for (const palabra of palabras) {
    const minuscula = palabra.toLowerCase()
    if (minuscula === 'al' || minuscula === 'del') {
      salida.push(minuscula === 'al' ? 'a a SPS00 1' : 'de de SPS00 1', 'el el DA0MS0 1')
    } else if (!/[\p{L}\p{N}]/u.test(palabra)) {
      salida.push(`${palabra} ${palabra} ${puntuacion[palabra] || 'Fz'} 1`)
    } else {
      const n = contexto.findIndex((termino, i) => i >= siguiente && termino.text === palabra)
      if (n >= 0) siguiente = n + 1
      const termino = n >= 0 ? contexto[n] : terminos(palabra)[0] || { tags: [] }
      salida.push(`${palabra} ${termino.root || minuscula} ${etiqueta(termino)} 1`)
    }
  }
}
process.stdout.write(salida.map((l) => l + '\n').join(''))
