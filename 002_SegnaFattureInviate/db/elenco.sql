CREATE TABLE elenco (nome VARCHAR(255), mese INTEGER, anno INTEGER, inviata BIT);
